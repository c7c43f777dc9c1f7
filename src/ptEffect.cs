/*
 * Destroys its GameObject DeleteTime seconds after Start, or immediately when DeleteTime is 0 or
 * less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ptEffect : MonoBehaviour {

    //使用法
    //消去するまでの時間、しなければ０を設定完了するとコンポーネント破棄
    [SerializeField] private float DeleteTime;
	void Start () {
		//一定時間で消去
		if (DeleteTime > 0.0f)
		{
			StopCoroutine("AutoDelete");
			StartCoroutine("AutoDelete");
		}else
		{
			delete();
		}
	}
	//消去タイムが指定されていたらこちら
	IEnumerator AutoDelete()
	{
		bool isDeleteTimer = true;
		float timer = 0f;
		while (isDeleteTimer)
		{
			timer += Time.deltaTime;
			// The frame that reaches DeleteTime yields once more, so destruction lands one frame
			// later.
			if (timer >= DeleteTime)
			{
				isDeleteTimer = false;
			}
			yield return null;
		}
		delete();
	}

	void delete()
	{
		StopCoroutine("AutoDelete");
		Destroy(gameObject);
	}

}
