/*
 * Destroys its GameObject a set time after Start when isDestroy is on.
 */
using UnityEngine;
using System.Collections;

public class EffectAction : MonoBehaviour {

	[SerializeField]
	private bool isDestroy;			//自動デストロイフラグ
	[SerializeField]
	private float destroyTimer;		//破壊時間


	//始まり
	void Start () {
		if (isDestroy == true) {	
			StartCoroutine("AutoDestroy");
		}
	}

	//継続
	void Update () {



	}



	//自動デストロイ
	IEnumerator AutoDestroy()
	{
		
		bool isTimer = true;		//継続フラグ
		float timer = 0;
		while (isTimer == true )
		{
			timer += Time.deltaTime;
			// Time adds up frame by frame and the object goes the frame after the limit is
			// reached; even with 0 it lives one more frame.
			if (timer >= destroyTimer) {
				isTimer = false;
			}
			
			
			yield return null;
		}
		AutoDestroyFinish ();
	}

	//Enum終了時の処理
	private void AutoDestroyFinish() {
		Destroy (gameObject);

	}

}
