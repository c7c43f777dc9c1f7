/*
 * Holds the fade speeds and starts fades on the fader object.
 */
using UnityEngine;

public class FaderManager : Singleton<FaderManager> {

	//フェードさせるフェードオブジェクト
	[SerializeField]private SpriteRenderer FaderObj;

	//フェードイン・フェードアウトパラメータ
	[Range (0.1f,3.0f)] [SerializeField]private float FadeInSpeed;	//0からフェードインのさせるポイント 値が大きいと、動きが早い
	/// <summary>
	/// Alpha changes by this amount per second, so a full fade takes 10 s at 0.1 and about 0.33 s
	/// at 3.
	/// </summary>
	[Range (0.1f,3.0f)] [SerializeField]private float FadeOutSpeed;	//最大フェードアウトするポイント 値が大きいと、動きが早い

	//スピードゲット
	public float getFadeInSpeed( ) {
		return FadeInSpeed;
	}
	public float getFadeOutSpeed() {
		return FadeOutSpeed;
	}


	//フェードイン
	public void FaderFadeInInit() {
		// Activated first because a coroutine cannot start on an inactive GameObject.
		FaderObj.transform.gameObject.SetActive (true);
		FaderObj.GetComponent<Fader> ().FadeInStart ();
	}

	//フェードアウト
	public void FaderFadeOutInit() {
		FaderObj.transform.gameObject.SetActive (true);
		FaderObj.GetComponent<Fader> ().FadeOutStart ();
	}

}
