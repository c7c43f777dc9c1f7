/*
 * Stretches this UI element's RectTransform to the full screen size in pixels at start.
 */
using UnityEngine;

public class BGImage : MonoBehaviour {
	void Start () {
		GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
	}
}
