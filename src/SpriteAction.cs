/*
 * Makes an Image blink by pulsing its alpha each frame while isFlash is set; OnOffActionInit
 * restarts the pulse from full opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteAction : MonoBehaviour {

	[SerializeField] private UnityEngine.UI.Image Image;
	/// <summary>
	/// When false, OnOffActionInit does nothing.
	/// </summary>
	[SerializeField] private bool isFlash = false;
	private bool isOnOffAction = false;


	public void OnOffActionInit()
	{
		if(isFlash == true)
		{
			StopCoroutine("OnOffAction");
			StartCoroutine("OnOffAction");			
		}
	}

	IEnumerator OnOffAction()
	{
		isOnOffAction = true;
		float alpha = 1.0f;
		float timer = 0.0f;

		float ZeroWait = 0.0f;
		float ZeroWaitLimit = 0.5f;
		bool isZeroWait = false;

		bool isColorUp = false;

		while(isOnOffAction == true)
		{
			timer += Time.deltaTime;

			if(isZeroWait == false)
			{
				if(isColorUp == false){
					// Steps are per frame, not per second: from 1.0, alpha reaches 0.1 after 45
					// frames, and it climbs from 0.1 back to 1.0 in 48.
					alpha *= 0.95f;
				}else{
					alpha *= 1.05f;
				}

				if(alpha <= 0.1f){
					alpha = 0;
					isColorUp = true;
					// Holds alpha at 0 for ZeroWaitLimit seconds, then restarts the climb from
					// 0.1, since multiplying 0 would never grow.
					isZeroWait = true;
					ZeroWait = ZeroWaitLimit;
				}
				if(alpha >= 1.0f){
					alpha = 1.0f;
					isColorUp = false;
				}
			}else{
				ZeroWait -= Time.deltaTime;
				if(ZeroWait <= 0.0f){
					alpha = 0.1f;
					isZeroWait = false;
				}
			}

			Image.color = new Color(Image.color.r,Image.color.g,Image.color.b,alpha);

			yield return null;
		}
		OnOffActionFinalize();
	}

	public void OnOffActionFinalize()
	{
		StopCoroutine("OnOffAction");
	}
}
