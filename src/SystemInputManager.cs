using UnityEngine;

/// <summary>
/// フルスクリーンWebViewからアプリに戻る時に呼び出すシステムボタン
/// </summary>
public class SystemInputManager : Singleton<SystemInputManager>
{
	public enum SCREENS
	{
		NONE,
		TITLE,
		INGAMEPAUSE
	};
	private bool SystemButtonIsActive;
	public void setSystemButtonIsActive(bool _isActive)
	{
		SystemButtonIsActive = _isActive;
	}
	public bool getIsSystemButtonIsActive()
	{
		return SystemButtonIsActive;
	}
	private bool DirectTapIsActive;
	public void setDirectTapIsActive(bool _isActive)
	{
		DirectTapIsActive = _isActive;
	}
	public bool getDirectTapIsActive()
	{
		return DirectTapIsActive;
	}
	private string debugText;
	// Update is called once per frame
	void Update()
	{
		InputCheck();
	}
	/// <summary>
	/// アンドロードのバックキー検出のための処理
	/// </summary>
	private void InputCheck()
	{
#if UNITY_ANDROID && !UNITY_EDITOR
		//WebView表示中にバックキーが押された場合
		if (Application.platform == RuntimePlatform.Android && getDirectTapIsActive())
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				setDirectTapIsActive(false);
				new DirectTapPluginAndroid.FullScreen()
					.SetUseListener(true)
					.Show();
			}
		}
#endif
	}
	/// <summary>
	/// ゲームスタートボタン
	/// </summary>
	public void StartButton()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<TitleManager>.Instance.BT_StartButton();
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
		}
	}
	/// <summary>
	/// タイトル画面の母さんのかーさんボタン
	/// </summary>
	public void TITLT_WALL_OPEN()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
			Singleton<TitleManager>.Instance.BT_WallOpen();
		}
	}
	/// <summary>
	/// URLを開く
	/// </summary>
	public void FullWebViewOpen(int _Screen = 0)
	{
		webviewOpen = _Screen;
		Application.OpenURL( Singleton<GameBase>.Instance.urlZ );
	}
	private int webviewOpen;
	/// <summary>
	/// WebView閉じる
	/// </summary>
	public void FullWebViewClose()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
		if (webviewOpen == (int)SCREENS.TITLE)
		{
			Singleton<AdManager>.Instance.AdTitleView();
		}
		else if (webviewOpen == (int)SCREENS.INGAMEPAUSE)
		{
			Singleton<AdManager>.Instance.AdGamePauseView();
		}
		Singleton<WebViewManager>.Instance.WebViewInit(WebViewManager.WebViewStyle.STYLE_TOP);
		Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, "FullWebViewClose");
	}
	/// <summary>
	/// ランキング
	/// </summary>
	public void TITLE_RANKING_INIT()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		if (!Singleton<GameBase>.Instance.isIos())
		{
			if (Singleton<DataManager>.Instance.IS_RANKING_CONFIRM == 0)
			{
				//確認ダイアログ表示
				Singleton<GameDialogManager>.Instance.OpenRankingConfirmDialog();
			}
			else
			{
				Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
				Singleton<RankingManager>.Instance.RankingPresent();
			}
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
			Singleton<RankingManager>.Instance.RankingPresent();
		}
	}
	/// <summary>
	/// ヘルプ開く
	/// </summary>
	public void SP_TITLE_HELP_OPEN()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			//bannerを一時的に非表示
			Singleton<AdManager>.Instance.AdTitleHelpView(false);
			
			//ヘルプ開く
			Singleton<HelpManager>.Instance.helpOpen(HelpManager.HelpTypes.Title);
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);	
		}
	}
	/// <summary>
	/// ヘルプ閉る
	/// </summary>
	public void SP_TITLE_HELP_CLOSE()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
			Singleton<AdManager>.Instance.AdTitleHelpView(true);
			Singleton<HelpManager>.Instance.helpClose();
		}
	}
	/// <summary>
	/// タイトルに戻る
	/// </summary>
	public void SP_INGAME_PAUSE_MENU_TITLE_BACK()
	{
		if(Singleton<GameBase>.Instance.getIsGamePauseClose())
		{
			return ;
		}
		Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
		//再度ポーズから戻らないためにフラグを立てる
		Singleton<GameBase>.Instance.setIsGamePauseClose(true);
		Singleton<FaderManager>.Instance.FaderFadeOutInit();
		Singleton<GameBase>.Instance.TitleRootInit();
		Singleton<AdManager>.Instance.AdTitleBackInterStitial();
	}
	/// <summary>
	/// ポーズメニューを閉じてゲームに戻る
	/// </summary>
	public void SP_INGAME_PAUSE_MENU_CLOSE()
	{
		if (Singleton<GameBase>.Instance.getIsGamePauseClose())
		{
			return;
		}
		Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
		Singleton<GameBase>.Instance.setIsGamePauseClose(true);
		Singleton<HelpManager>.Instance.helpClose();
		Singleton<GameBase>.Instance.setIsGamePause(false);
	}
	/// <summary>
	/// ゲーム開始時のヘルプ画面を消してゲーム開始
	/// </summary>
	public void SP_INGAME_START_HELP_CLOSE()
	{
		Singleton<HelpManager>.Instance.helpClose();
		Singleton<GameBase>.Instance.StartHelpPauseClose();
	}
	[SerializeField]
	private Sprite[] SoundImages;
	[SerializeField]
	private UnityEngine.UI.Image SoundButtonImage;
	/// <summary>
	/// 音量切り替えボタン
	/// </summary>
	public void SOUND_BUTTON()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		//現在サウンドがオンならオフに
		if (Singleton<DataManager>.Instance.IS_SOUND_ON == 0)
		{
			Singleton<SoundManager>.Instance.VOLUME_ON(true);
			SoundButtonImage.sprite = SoundImages[0];
		}
		else
		{
			Singleton<SoundManager>.Instance.VOLUME_OFF(true);
			SoundButtonImage.sprite = SoundImages[1];
		}
	}
	/// <summary>
	/// ボタン画像設定
	/// </summary>
	public void setSoundImage()
	{
		if (Singleton<DataManager>.Instance.IS_SOUND_ON == 0)
		{
			SoundButtonImage.sprite = SoundImages[1];
		}
		else
		{
			SoundButtonImage.sprite = SoundImages[0];
		}
	}
	/// <summary>
	/// LINE連投
	/// </summary>
	public void SP_RESULT_LINE()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
			//UTF-8でエンコード
			Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_SHARE_LINE), System.Text.Encoding.UTF8));
		}
	}
	/// <summary>
	/// twitter連投
	/// </summary>
	public void SP_RESULT_TWITTER()
	{
		if (!Singleton<SelectManager>.Instance.getIsBTMakeEnd())
		{
			return;
		}
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			string msg = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_SHARE_TWITTER);
			msg = msg.Replace("[0]", Singleton<DataManager>.Instance.USER_MAX_STAGE.ToString());
			Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(msg));
		}
	}
	/// <summary>
	/// ステージセレクト画面のページ切り替え（左）
	/// </summary>
	public void SELECT_PAGER_BACK()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SelectManager>.Instance.pagerMoveInit(false);
		}
	}
	/// <summary>
	/// ステージセレクト画面のページ切り替え（右）
	/// </summary>
	public void SELECT_PAGER_NEXT()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SelectManager>.Instance.pagerMoveInit(true);
		}
	}
	/// <summary>
	/// ステージセレクト画面から戻る
	/// </summary>
	public void SP_SELECT_BACK()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive() && !Singleton<SelectManager>.Instance.getIsPagerMoving())
		{
			Singleton<SelectManager>.Instance.BackToTitle();
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
			Singleton<AdManager>.Instance.AdTitleBackInterStitial();
		}
	}
	/// <summary>
	/// ステージ選択ボタン
	/// </summary>
	public void SP_SelectButton(int _stage)
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SelectManager>.Instance.BT_StageSelects(_stage);
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);	
		}
	}
	/// <summary>
	/// リザルト画面ステージ選択ボタン
	/// </summary>
	public void SP_RESULT_STAGE_SELECT()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
			Singleton<ResultManager>.Instance.BackToStageSelect();
		}
	}
	/// <summary>
	/// リザルト画面タイトルボタン
	/// </summary>
	public void SP_RESULT_BACK()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<ResultManager>.Instance.BackToTitle();
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
			Singleton<AdManager>.Instance.AdTitleBackInterStitial();
		}
	}
	/// <summary>
	/// リザルト画面NEXTボタン
	/// </summary>
	public void SP_RESULT_NEXT()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<ResultManager>.Instance.NextStage();
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
		}
	}
	/// <summary>
	/// リザルト画面RETRYボタン
	/// </summary>
	public void SP_RESULT_RETRY()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<ResultManager>.Instance.Retry();
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
		}
	}
	/// <summary>
	/// リザルト画面WALLボタン
	/// </summary>
	public void SP_RESULT_WALL()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<ResultManager>.Instance.BT_WallOpen();
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
		}
	}
	/// <summary>
	/// シェア確認ダイアログ表示
	/// </summary>
	public void SP_RESULT_SHAREDIALOG_INIT()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<ResultManager>.Instance.ShareDialog(true);
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
		}
	}
	/// <summary>
	/// シェア確認ダイアログYesNo
	/// </summary>
	public void SP_RESULT_SHAREDIALOG()
	{
		if (Singleton<SystemInputManager>.Instance.getIsSystemButtonIsActive())
		{
			Singleton<ResultManager>.Instance.ShareDialog(false);
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);
		}
	}
}
