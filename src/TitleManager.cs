/*
 * Drives the title screen. Init rebuilds the top web view, finishes setup at once through
 * InitFinish, starts a per-frame poll of the ad state, and registers app info and an install
 * action with the reward ad library. InitFinish turns the system buttons back on, hides the game
 * and other roots, fades in, and shows the title root. It then refreshes the title's image, sound
 * icon and stage count. The two extra title buttons appear only once isWWWcheck is set, either
 * when the poll finishes or, on later calls, directly in InitFinish. BT_StartButton turns the
 * system buttons off before moving to stage select.
 */
using System.Collections;
using UnityEngine;

public class TitleManager : Singleton<TitleManager>
{
	private const float WAIT_TIME = 0.5f;
	[SerializeField]
	private LocalizeImage localize;
	private bool isWait = false;
	private float waittimer;
	[SerializeField]
	private GameObject RootObj;
	[SerializeField]
	private GameObject BT_MOREAPPS;
	[SerializeField]
	private GameObject BT_FULLWEBVIEW;
	[SerializeField]
	private setTitletext stText;

	/// <summary>
	/// アプリのライフサイクル
	/// </summary>
	/// <param name="pauseStatus">true = 非アクティブ、false = アクティブ</param>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "applicationWillResignActive or onPause : TitleManager");
		}
		else
		{
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "applicationDidBecomeActive or onResume : TitleManager");
			// Reapplies the localized image each time the app resumes from the background.
			localize.ChangeImage();
		}
	}
	/// <summary>
	/// オブジェクト表示設定
	/// </summary>
	/// <param name="_isEnable">true = 表示、false = 非表示</param>
	public void setActive(bool _isEnable)
	{
		RootObj.SetActive(_isEnable);
	}
	///<summary>
	/// タイトル初期化
	/// </summary>
	public void Init()
	{
		Singleton<WebViewManager>.Instance.WebViewInit(WebViewManager.WebViewStyle.STYLE_TOP);
		Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, "TitleManagerInit");
		// Stops any pending wait, so InitFinish cannot run a second time after this direct call.
		StopCoroutine("InWait");
		InitFinish();
		//WWWcheck
		StopCoroutine("WWWcheck");
		// isWWWcheck stays true once the ad state has been seen, so the poll is only started
		// before then. Stopping it first keeps repeated Init calls from running two polls.
		if(!isWWWcheck)
		{
			StartCoroutine("WWWcheck");
		}

		//GreeInit
		string GreeID = "YOUR_GREE_APP_ID";
		string GreeKey = "YOUR_GREE_APP_KEY";
		bool GreeReuseIdentifier = false;
		GreeAdsReward.setAppInfo(GreeID, GreeKey, GreeReuseIdentifier);

		//GreeActionReq
		string GreeActionID = "YOUR_GREE_ACTION_ID";
		string actionid = "install";
		string Url = "snoopytouchdrawing://simple";
		GreeAdsReward.sendAction(GreeActionID, actionid, Url);
	}

	/// <summary>
	/// シーン遷移時の操作できなくするためのインターバル
	/// *シーン遷移は現在不要　全部フェードアウトで対応
	/// </summary>
	private IEnumerator InWait()
	{
		isWait = true;
		waittimer = 0;
		while (isWait)
		{
			// Counts real frame time. With WAIT_TIME at 0.5 and 60 fps, the loop ends after about
			// 30 frames.
			waittimer += Time.deltaTime;
			if (waittimer >= WAIT_TIME)
			{
				isWait = false;
			}
			yield return null;
		}
		InitFinish();
	}

	/// <summary>
	/// 初期化終了
	/// </summary>
	private void InitFinish()
	{
		StopCoroutine("InWait");
		//各ボタン有効化
		Singleton<SystemInputManager>.Instance.setSystemButtonIsActive(true);
		//ヘルプ閉じる
		Singleton<HelpManager>.Instance.helpClose();
		
		//ゲーム内オブジェクト非アクティブ化からのタイトルオブジェクトアクティブ化
		Singleton<GameBase>.Instance.getIGM().GameRootObjSetActive(false);
		Singleton<GameBase>.Instance.setIsGamePause(false);
		//フェードイン
		Singleton<FaderManager>.Instance.FaderFadeInInit();
		//GameBase.cs内の全てのオブジェクトを非表示
		Singleton<GameBase>.Instance.AllRootDisable();
		//タイトルオブジェクト表示
		setActive(true);
		localize.ChangeImage();
		//通信完了後フラグ確認
		if(isWWWcheck)
		{
			BT_MOREAPPS.SetActive(true);
			BT_FULLWEBVIEW.SetActive(true);
		}
		Singleton<SystemInputManager>.Instance.setSoundImage();
		//現在のステージ数
		stText.setText(Singleton<DataManager>.Instance.USER_MAX_STAGE.ToString() + " STAGES");
	}

	/// <summary>
	/// ゲームスタート
	/// </summary>
	public void BT_StartButton()
	{
		Singleton<FaderManager>.Instance.FaderFadeOutInit();
		// StartButton only acts while the system buttons are active, so clearing the flag here
		// blocks a second tap from starting the transition again.
		Singleton<SystemInputManager>.Instance.setSystemButtonIsActive(false);
		Singleton<GameBase>.Instance.SelectRootInit();
	}
	/// <summary>
	/// 母さんのかーさんを開く
	/// </summary>
	public void BT_WallOpen()
	{
		Singleton<AdManager>.Instance.WallView();
	}

	private bool isWWWcheck = false;
	/// <summary>
	/// 通信完了後に母さんのかーさんボタン等を表示
	/// </summary>
	private IEnumerator WWWcheck()
	{
		// Any nonzero AD_STATE_FINISH ends the wait. The check repeats once per frame.
		while (Singleton<DataManager>.Instance.AD_STATE_FINISH == 0)
		{
			yield return null;
		}
		WWWCheckFinalize();
	}
	private void WWWCheckFinalize()
	{
		isWWWcheck = true;
		BT_MOREAPPS.SetActive(true);
		BT_FULLWEBVIEW.SetActive(true);
	}
}
