/*
 * Looks up scene cameras by enum; each setCameraNames value is an index into setCameras, so the
 * array order must match.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : Singleton<CameraManager> 
{
	[SerializeField] private Camera[] setCameras;

	public Camera getCamera(CameraManager.setCameraNames _camName)
	{
		return setCameras[(int)_camName];
	}

	public enum setCameraNames
	{
		MainCamera,
		GameMainCamera,
		SPUICamera
	}
	
}
