/*
 * Sits on the stage-button canvas prefab and exposes the button template and the parent object for
 * created buttons. setRenderCamera points the canvas at the SPUICamera.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSBCanvas : MonoBehaviour {

	[SerializeField]
	GameObject btObj;
	[SerializeField]
	GameObject BaseCanvasObj;
  [SerializeField]
  Canvas BaseCanvas;
  
	public GameObject getBTObj(){
		return btObj;
	}
	public GameObject getObj(){
		return gameObject;
	}
	public GameObject getBaseCanvasObj(){
		return BaseCanvasObj;
	}

  public void setRenderCamera(){
    BaseCanvas.worldCamera = Singleton<CameraManager>.Instance.getCamera(CameraManager.setCameraNames.SPUICamera);
  }

}
