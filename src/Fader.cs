/*
 * Fades the attached SpriteRenderer's alpha between opaque and transparent, with speeds read from
 * FaderManager on every frame.
 */
using UnityEngine;
using System.Collections;

public class Fader : MonoBehaviour {
	
	float AlphaColor=1.0f ;		//アルファカラー　１は不透明

	//初期設定
	void Start () {
		setAlphaColor (1f);
	}


	//サークルフェーダーのカラーを変更する
	private void setAlphaColor( float _alpha ){
		Color flashColor = GetComponent<SpriteRenderer> ().color;


		AlphaColor = _alpha;	//その値を代入する
		GetComponent<SpriteRenderer>().color = new Color( flashColor.r , flashColor.g , flashColor.b , AlphaColor );
	}

	//フェードインを開始
	public void FadeInStart() {
		// Both coroutines are stopped by name before starting, so only one fade runs; they are
		// started by name so these StopCoroutine calls can find them.
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine ("FadeIn");
	}

	//Fade処理
	IEnumerator FadeIn()
	{
		bool isFadeIn= true;
		
		// Always starts fully opaque and holds that until SelectManager reports its buttons are
		// built.
		float alpha=1;
		
		while (isFadeIn == true)
		{	

			//ボタンの生成が完了している時
			if (Singleton<SelectManager>.Instance.getIsBTMakeEnd()==true) {		//フィールドのアクセスはInstance経由で
				// At speed 2 and 0.02 s frames, alpha falls by 0.04 per frame and reaches 0 after
				// 25 frames.
				alpha -= Singleton<FaderManager>.Instance.getFadeInSpeed() * Time.deltaTime;		//スピードは、ゲットスピード
	
				if(alpha <= 0f) {
					alpha=0f;
					isFadeIn = false;
				}
				
				setAlphaColor(alpha);
			}
			
			yield return null;
		}
		
		FadeInFinalize ();
	}

	private void FadeInFinalize() {
		StopCoroutine("FadeIn");
	}



	//フェードアウト開始
	public void FadeOutStart() {

		StopCoroutine("FadeIn");
		StopCoroutine("FadeOut");
		StartCoroutine ("FadeOut");
	}
	
	//Fade処理
	IEnumerator FadeOut()
	{
		
		bool isFadeOut= true;
		
		// Starts from the current alpha, so a fade-out that interrupts a fade-in continues from
		// where the fade-in stopped.
		float alpha=AlphaColor;
		
		while (isFadeOut == true)
		{	
			
			alpha += Singleton<FaderManager>.Instance.getFadeOutSpeed() * Time.deltaTime;
			
			if(alpha >= 1f) {
				alpha=1f;
				isFadeOut = false;
			}
			setAlphaColor(alpha);
			yield return null;
		}
		
		FadeOutFinalize ();
		
	}

	private void FadeOutFinalize() {
		StopCoroutine("FadeOut");
		
	}



}
