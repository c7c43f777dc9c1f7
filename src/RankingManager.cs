/*
 * Connects the game to the platform's social sign-in and to an external ranking service. Auth
 * starts the sign-in and writes the outcome to the debug screen. RankingPresent and SendRanking
 * call the ranking bridge on a device, but only log a line when running in the Unity editor.
 */
using UnityEngine;

public class RankingManager : Singleton<RankingManager> {

  private const string RANKING_NAME = "TouchDrawingJPN_NormalMode_Score";
	private const string GAMECENTER_ID = "YOUR_GAMECENTER_LEADERBOARD_ID";

	public static void Auth() {
		Social.localUser.Authenticate (ProcessAuthentication);
	}

	static void ProcessAuthentication (bool success) {
		if (success) {
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"Authenticated, checking achievements");
		} else {
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"Failed to authenticate");
		}
	}

  public void RankingPresent(){

    if(Singleton<GameBase>.Instance.isUnityEditor()){
      Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"RankingPresent");
    } else {
      Kayac.Lobi.SDK.LobiRankingBridge.PresentRanking();
    }
  }

  /// <summary>
  /// _score is sent under RANKING_NAME. The callback target is passed as the GameObject's name plus
  /// the method name as a string, so renaming SendRankingCallback or the object means updating
  /// these strings to match.
  /// </summary>
  public void SendRanking(int _score){
    if(Singleton<GameBase>.Instance.isUnityEditor()){
      Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"SendRanking");
    } else {
      Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking(this.gameObject.name,"SendRankingCallback",RANKING_NAME,_score);
    }
  }

  private void SendRankingCallback(){
    Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"--SendRankingCallback--");
  }

}
