/*
 * Drives the result screen shown after a stage ends. InitFinish does the setup in one pass: it
 * hides the in-game root, shows the panel for DataManager.RESULT_TYPE, unlocks the next stage and
 * reports the reached stage on a clear. It then picks debug or normal buttons, starts music and
 * ads, and fades in. NextStage, Retry, BackToTitle and BackToStageSelect each start a fade-out and
 * hand control to GameBase for the next screen.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : Singleton<ResultManager> {

	private const float WAIT_TIME = 0.5f;


  [SerializeField]
  private LocalizeImage localize;

	bool isWait = false;
	float waittimer = 0f;

  [SerializeField]
	GameObject RootObj = null;
  [SerializeField]
  GameObject[] results;
  [SerializeField]
  GameObject ShareDialogObj;
  [SerializeField]
  RectTransform DialogRect;

  [SerializeField]
  GameObject[] debugModeButtons;
  [SerializeField]
  GameObject[] NormalModeButtons;

  void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			//ポーズに入るとき
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"applicationWillResignActive or onPause : ResultManager");
		} else {
			//ポーズに戻ってくるとき
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"applicationDidBecomeActive or onResume : ResultManager");
			localize.ChangeImage();
		}
	}


	public void setActive(bool _isEnable){
		RootObj.SetActive(_isEnable);
	}

	public void Init(){
		StopCoroutine("InWait");
		InitFinish();
	}

	/// <summary>
	/// Adds up frame time until WAIT_TIME (0.5 s, about 30 frames at 60 fps) has passed, then runs
	/// InitFinish.
	/// </summary>
	IEnumerator InWait(){
		isWait = true;
		waittimer = 0f;
		while (isWait) {
			waittimer += Time.deltaTime;
			if(waittimer >= WAIT_TIME){
				isWait = false;
			}
			yield return null;
		}

		InitFinish();
	}
	void InitFinish(){
		StopCoroutine("InWait");
		Singleton<SystemInputManager>.Instance.setSystemButtonIsActive(true);
		Singleton<GameBase>.Instance.getIGM().GameRootObjSetActive(false);
    ResultsAllDeActive();
    // results is indexed by the enum's integer value, so its order in the inspector has to match
    // RESULT_TYPES.
    results[(int)Singleton<DataManager>.Instance.RESULT_TYPE].SetActive(true);
    // StageUnlock runs before the ranking send because it can raise USER_MAX_STAGE. Clearing stage
    // 5 with USER_MAX_STAGE 5 makes it 6, and 6 is the value sent.
    Singleton<SelectManager>.Instance.StageUnlock(Singleton<DataManager>.Instance.RESULT_TYPE);

    if(Singleton<DataManager>.Instance.RESULT_TYPE == DataManager.RESULT_TYPES.RESULT_TYPE_GAMECLEAR){
      Singleton<RankingManager>.Instance.SendRanking(Singleton<DataManager>.Instance.USER_MAX_STAGE);
    }

		setActive(true);
    localize.ChangeImage();
    ChangeDebugModeButton();

    ShareDialog(false);

    Singleton<SoundManager>.Instance.PlayBGM(SoundManager.SOUND_ID.BGM_0003);

    if(Singleton<AdManager>.Instance.isAdDebug()){
      //デバッグ時は何もしない
    } else {
      // On a failure the ads always run. On any other result ReviewDialogOpen is called first, and
      // the ads run only when it returns false. Ad-debug mode skips both branches.
      if(Singleton<DataManager>.Instance.RESULT_TYPE == DataManager.RESULT_TYPES.RESULT_TYPE_GAMEFAILD){
        //失敗時はインタスティシャル出力
        Singleton<AdManager>.Instance.AdResultInterStitial();
        Singleton<AdManager>.Instance.AdResultView();
      } else if(!Singleton<GameDialogManager>.Instance.ReviewDialogOpen()){
        //それ以外を評価が表示されなかった場合
        Singleton<AdManager>.Instance.AdResultInterStitial();
        Singleton<AdManager>.Instance.AdResultView();
      }
    }

    //SSはいったん外しのため、まとめてfider出し
    Singleton<FaderManager>.Instance.FaderFadeInInit();
	}

  /// <summary>
  /// Every result panel is hidden before one is re-enabled, so only the current result stays
  /// visible.
  /// </summary>
  private void ResultsAllDeActive(){
    foreach (GameObject _obj in results) {
      _obj.SetActive(false);
    }
  }

  public void ShareDialog(bool _isActive){

    //リザルト SS対策を飛ばして9:16に変更
    ShareDialogObj.SetActive(_isActive);

    //サイズが変わるので、iphone4は変更する（おまけ処置）
    if(Singleton<GameBase>.Instance.isIos() && Singleton<GameBase>.Instance.getIOSDEVICE() != GameBase.IOS_DEVICE.iPhoneLong){
      // The size is set only on iOS devices other than iPhoneLong, and it is applied whether the
      // dialog is being shown or hidden.
      DialogRect.sizeDelta = new Vector2(300,260);
    }
  }

  public void NextStage(){
    Singleton<FaderManager>.Instance.FaderFadeOutInit();

    // Moves to the next stage and wraps to 1 after the last one: with MAX_STAGE 30, stage 30 leads
    // to stage 1.
    if(Singleton<DataManager>.Instance.USER_SELECTED_STAGE < Singleton<DataManager>.Instance.MAX_STAGE){
      Singleton<DataManager>.Instance.setUSER_SELECTED_STAGE(Singleton<DataManager>.Instance.USER_SELECTED_STAGE + 1);
    } else {
      Singleton<DataManager>.Instance.setUSER_SELECTED_STAGE(1);
    }
    Singleton<GameBase>.Instance.InGameRootInit(Singleton<DataManager>.Instance.USER_SELECTED_STAGE);
    Singleton<GAManager>.Instance.TrackingInit(GAManager.TrackingType.GAME_START_NEXTSTAGE);
  }

  public void BackToTitle(){
    Singleton<FaderManager>.Instance.FaderFadeOutInit();
    Singleton<GameBase>.Instance.TitleRootInit();
  }

  public void BackToStageSelect(){
    Singleton<FaderManager>.Instance.FaderFadeOutInit();
    Singleton<GameBase>.Instance.SelectRootInit();
  }

  public void Retry(){
    Singleton<FaderManager>.Instance.FaderFadeOutInit();
    Singleton<GameBase>.Instance.InGameRootInit(Singleton<DataManager>.Instance.USER_SELECTED_STAGE);
    Singleton<GAManager>.Instance.TrackingInit(GAManager.TrackingType.GAME_START_RETRY);
  }

  public void BT_WallOpen(){
    Singleton<AdManager>.Instance.WallView();
  }

  /// <summary>
  /// Shows exactly one of the two button sets: the debug set in ad-debug mode, the normal set
  /// otherwise.
  /// </summary>
  private void ChangeDebugModeButton(){

    if(Singleton<AdManager>.Instance.isAdDebug()){
      for (int i = 0; i < debugModeButtons.Length; i++) {
        debugModeButtons[i].SetActive(true);
      }
      for (int i = 0; i < NormalModeButtons.Length; i++) {
        NormalModeButtons[i].SetActive(false);
      }
    } else {
      for (int i = 0; i < debugModeButtons.Length; i++) {
        debugModeButtons[i].SetActive(false);
      }
      for (int i = 0; i < NormalModeButtons.Length; i++) {
        NormalModeButtons[i].SetActive(true);
      }
    }
  }
}
