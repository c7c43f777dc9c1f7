/*
 * Starts the DirectTap ad plugin on devices and handles its dismiss callback by quitting the app,
 * only logging, or turning the input flag back on, depending on the cause code.
 */
using UnityEngine;

public class DirectTapManager : Singleton<DirectTapManager>{

	[SerializeField]
	private string appCode;

	//初期設定 マネージャーにセットする
	public void directAdInit() {
		//実機起動時のみ有効にする
		if (!Singleton<GameBase>.Instance.isUnityEditor ()) {
			// In the editor this whole block is skipped, so the dismiss handler is never attached
			// there.
			DirectTapPluginAndroid.onDismiss += DirectTapOnDismiss;
			new DirectTapPluginAndroid.Starter (appCode).SetFullScreenOrientation (2).Start ();
			Singleton<SystemInputManager>.Instance.setDirectTapIsActive (true);
		}
	}
	


	//タップされた時
	public void DirectTapOnDismiss ( int cause ){

		string log = string.Empty;
		// Codes 0 to 2 quit the app, 3 sets the input flag back on, 4 and 5 only log, and any
		// other code logs an empty string.
		switch( cause ){
		case 0:
			log = "back button";

			Application.Quit ();	//アプリケーションを終了

			break;
		case 1:
			log = "close button";

			Application.Quit ();	//アプリケーションを終了

			break;
		case 2:
			log = "finish button";

			Application.Quit ();	//アプリケーションを終了

			break;
		case 5:
			log = "download";

			break;
		case 4:
			log = "open url";

			break;
		case 3:
			log = "outside";

			Singleton<SystemInputManager>.Instance.setDirectTapIsActive(true);
			break;
			
		}
		
		Singleton<DebugLogManager>.Instance.setdebugText(
			DebugLogManager.SCREEN_TYPES.AD_WEBVIEW
			, log 
			);
	}

}
