/*
 * Chooses which ad network fills each ad slot and which slots are visible on each game screen.
 * Each get*State method turns DataManager's server-fed settings into 0, which routes the slot to
 * iMobileManager, or 1, which routes it to adfurikunManager. The icon, banner and rectangle show
 * methods hide the other network's slot, so only one network shows at a time. The public Ad*View
 * methods are called per screen, record it in nowAdScreen and set the slots. FakeWallViewClose
 * reads that record to rebuild the Title or Result layout after the iOS wall panel closes.
 */
using UnityEngine;

public class AdManager : Singleton<AdManager> 
{
	/// <summary>
	/// Last screen recorded by an Ad*View method. FakeWallViewClose restores only Title and Result;
	/// for other values the ads stay hidden after it.
	/// </summary>
	private AdScreen nowAdScreen;
	/// <summary>
	/// Panel that setAdback switches on or off; nothing else here touches it.
	/// </summary>
	[SerializeField] private GameObject AdBackPanelObj;
	/// <summary>
	/// Shown by FakeWallViewInit on iOS in place of a network wall ad, and hidden again by
	/// FakeWallViewClose.
	/// </summary>
	[SerializeField] private GameObject FakeWallView;
	/// <summary>
	/// Gates showBannerTop; nothing in this class assigns it, so the top WebView banner follows
	/// every showBannerTop call.
	/// </summary>
	private bool IS_TOP_WEBVIEW = true;
	/// <summary>
	/// Screens that can be recorded in nowAdScreen, one for each Ad*View method.
	/// </summary>
	public enum AdScreen {
		Title			//タイトルスクリーン
		,TitleHelp		//タイトルヘルプ
		,StageSelect	//ステージセレクト
		,Game			//ゲーム中
		,GamePause		//ゲームポーズ中
		,WebView		//WebView表示中
		,Result			//リザルト
	};

	/// <summary>
	/// Picks the icon network: 0 routes icons to iMobile, 1 to adfurikun. The result is 0 until
	/// AD_STATE_FINISH is nonzero, and always on iOS; otherwise the language setting decides.
	/// </summary>
	private int getIconState()
	{
		int AD_STATE = 0; //広告状態をサーバーから流しているなら初期値0固定
		if(DataManager.Instance.AD_STATE_FINISH == 0)
			return AD_STATE;

		if(GameBase.Instance.isIos() == true)
		{
			AD_STATE = 0;
			return AD_STATE;
		}

		// JP reads the JP setting and any other language the EN setting; "I" selects state 0 and
		// any other value selects 1.
		if(DataManager.Instance.OS_LANGUAGE == DataManager.OS_LANGUAGE_TYPES.JP)
		{
			if(DataManager.Instance.AD_ICON_JP != "I"){
				AD_STATE = 1;
			}else{
				AD_STATE = 0;
			}
		}else{
			if(DataManager.Instance.AD_ICON_EN != "I"){
				AD_STATE = 1;
			}else{
				AD_STATE = 0;
			}
		}
		return AD_STATE;
	}

	/// <summary>
	/// Same rule as getIconState for the bottom banner, but with no iOS case, so iOS devices also
	/// follow the language setting.
	/// </summary>
	private int getBannerState()
	{
		int AD_STATE = 0; //広告状態をサーバーから流しているなら初期値0固定
		if(DataManager.Instance.AD_STATE_FINISH == 0)
			return AD_STATE;

		if(DataManager.Instance.OS_LANGUAGE == DataManager.OS_LANGUAGE_TYPES.JP)
		{
			if(DataManager.Instance.AD_BANNER_JP != "I"){
				AD_STATE = 1;
			}else{
				AD_STATE = 0;
			}
		}else{
			if(DataManager.Instance.AD_BANNER_EN != "I"){
				AD_STATE = 1;
			}else{
				AD_STATE = 0;
			}
		}
		return AD_STATE;
	}
	/// <summary>
	/// Same rule for interstitials; InterstitialOpen sends 0 to iMobile and any other value to
	/// adfurikun.
	/// </summary>
	private int getInterStitialState()
	{
		int AD_STATE = 0; //広告状態をサーバーから流しているなら初期値0固定
		if(DataManager.Instance.AD_STATE_FINISH == 0)
			return AD_STATE;

		if(DataManager.Instance.OS_LANGUAGE == DataManager.OS_LANGUAGE_TYPES.JP)
		{
			if(DataManager.Instance.AD_INTERSTITIAL_JP != "I"){
				AD_STATE = 1;
			}else{
				AD_STATE = 0;
			}
		}else{
			if(DataManager.Instance.AD_INTERSTITIAL_EN != "I"){
				AD_STATE = 1;
			}else{
				AD_STATE = 0;
			}
		}
		return AD_STATE;
	}

	/// <summary>
	/// AD_RECTANGLE works as the percent chance of choosing iMobile (0). At or below 0, adfurikun
	/// is always chosen; at or above 100, iMobile always is.
	/// </summary>
	private int getRectangleState()
	{
		int AD_STATE = 0; //広告状態をサーバーから流しているなら初期値0固定
		if(DataManager.Instance.AD_STATE_FINISH == 0)
			return AD_STATE;

		//長方形広告
		if(DataManager.Instance.AD_RECTANGLE <= 0){
			AD_STATE = 1;
		}else if(DataManager.Instance.AD_RECTANGLE > 0 && DataManager.Instance.AD_RECTANGLE < 100){

			// Range(0,100) on ints returns 0 to 99. With AD_RECTANGLE 30, the rolls 0 to 29 choose
			// iMobile: 30 of 100 outcomes.
			int per = UnityEngine.Random.Range(0,100);

			if(per < DataManager.Instance.AD_RECTANGLE){
				AD_STATE = 0;
			}else{
				AD_STATE = 1;
			}
		}else if(DataManager.Instance.AD_RECTANGLE >= 100){
			AD_STATE = 0;
		}

		return AD_STATE;
	}

	/// <summary>
	/// Fixed at 1, so WallView on non-iOS devices always opens the adfurikun wall.
	/// </summary>
	private int getWallState()
	{
		return 1;
	}

	/// <summary>
	/// AD_IS_DEBUG 1 means debug on every platform and 2 means debug only on iOS; any other value
	/// means off.
	/// </summary>
	public bool isAdDebug()
	{
		bool isDebug = false;
		if(DataManager.Instance.AD_IS_DEBUG == 1)
		{
			isDebug = true;
		}

		if(DataManager.Instance.AD_IS_DEBUG == 2 && GameBase.Instance.isIos() == true)
		{
			isDebug = true;
		}

		return isDebug;
	}
	//アイコン広告をnovelios上に表示するメソッド
	private void showIcon(bool _isEnable,bool _isBottom = false)
	{
		// The icon and banner states are fixed; the rectangle state is a random roll, so
		// showRectangle and showCenterRectangle read it once per call.
		if(getIconState() == 0)
		{
			// In state 0 the iMobile middle icon follows _isEnable and both adfurikun icon sets
			// are hidden.
			iMobileManager.Instance.setVisibleIcon(iMobileManager.iMobileAdSection.ICON_MIDDLE,_isEnable,_isBottom);
			adfurikunManager.Instance.setVisibleBottomIcons(false);
			adfurikunManager.Instance.setVisibleIcons(false);
		}else if(getIconState() == 1)
		{
			iMobileManager.Instance.setVisibleIcon(iMobileManager.iMobileAdSection.ICON_MIDDLE,false,_isBottom);

			// adfurikun has separate bottom and regular icon sets; the set not asked for is
			// hidden, so the two never show together.
			if(_isBottom)
			{
				adfurikunManager.Instance.setVisibleIcons(false);
				adfurikunManager.Instance.setVisibleBottomIcons(_isEnable);
			}
			else
			{
				adfurikunManager.Instance.setVisibleBottomIcons(false);
				adfurikunManager.Instance.setVisibleIcons(_isEnable);
			}

		}
		else
		{
			iMobileManager.Instance.setVisibleIcon(iMobileManager.iMobileAdSection.ICON_MIDDLE,false,_isBottom);
			adfurikunManager.Instance.setVisibleBottomIcons(false);
			adfurikunManager.Instance.setVisibleIcons(false);
		}

	}
	//下部のバナー広告をnovelios上に表示するメソッド
	private void showBannerBottom(bool _isEnable)
	{
		// State 0 shows the iMobile bottom banner and hides adfurikun's; state 1 does the reverse.
		if(getBannerState() == 0)
		{
			iMobileManager.Instance.setVisible(iMobileManager.iMobileAdSection.BANNER_BOTTOM,_isEnable);
			adfurikunManager.Instance.setVisibleBannerBottom(false);
		}else if(getBannerState() == 1)
		{
			iMobileManager.Instance.setVisible(iMobileManager.iMobileAdSection.BANNER_BOTTOM,false);
			adfurikunManager.Instance.setVisibleBannerBottom(_isEnable);
		}
		else
		{
			iMobileManager.Instance.setVisible(iMobileManager.iMobileAdSection.BANNER_BOTTOM,false);
			adfurikunManager.Instance.setVisibleBannerBottom(false);
		}
	}
	//上部のバナー広告をシアンの中にWebViewを埋め込む形で表示させるメソッド
	private void showBannerTop(bool _isEnable)
	{
		//WebView表示可能ならTOP
		if(IS_TOP_WEBVIEW == true)
		{
			// The top banner is a WebView, so it is toggled on WebViewManager rather than on an ad
			// network.
			WebViewManager.Instance.setActive(_isEnable);
		}

	}
	//長方形広告をnovelios上に表示するメソッド
	public void showRectangle(bool _isEnable)
	{
		// Read once, because each call re-rolls; the branches below must all see the same value,
		// and the network can differ between calls.
		int rectangleState = getRectangleState();
		if(rectangleState == 0)
		{
			// The last argument false asks iMobile for the normal rectangle, while
			// showCenterRectangle passes true. The adfurikun center rectangle is hidden here as
			// well.
			iMobileManager.Instance.setVisibleRectangle(iMobileManager.iMobileAdSection.RECTANGLE,_isEnable,false);
			adfurikunManager.Instance.setVisibleCenterRectangle(false);
			adfurikunManager.Instance.setVisibleRectangle(false);
		}else if(rectangleState == 1)
		{
			iMobileManager.Instance.setVisibleRectangle(iMobileManager.iMobileAdSection.RECTANGLE,false,false);
			adfurikunManager.Instance.setVisibleCenterRectangle(false);
			adfurikunManager.Instance.setVisibleRectangle(_isEnable);
		}else{
			iMobileManager.Instance.setVisibleRectangle(iMobileManager.iMobileAdSection.RECTANGLE,false,false);
			adfurikunManager.Instance.setVisibleCenterRectangle(false);
			adfurikunManager.Instance.setVisibleRectangle(false);
		}
	}
	public void showCenterRectangle(bool _isEnable)
	{
		// Changes only the center rectangles; the normal adfurikun rectangle keeps whatever
		// showRectangle last set.
		int rectangleState = getRectangleState();
		if(rectangleState == 0)
		{
			iMobileManager.Instance.setVisibleRectangle(iMobileManager.iMobileAdSection.RECTANGLE,_isEnable,true);
			adfurikunManager.Instance.setVisibleCenterRectangle(false);
		}else if(rectangleState == 1)
		{
			iMobileManager.Instance.setVisibleRectangle(iMobileManager.iMobileAdSection.RECTANGLE,false,true);
			adfurikunManager.Instance.setVisibleCenterRectangle(_isEnable);
		}else{
			iMobileManager.Instance.setVisibleRectangle(iMobileManager.iMobileAdSection.RECTANGLE,false,true);
			adfurikunManager.Instance.setVisibleCenterRectangle(false);
		}
	}

	//広告の初期化メソッド
	public void AdInit()
	{
		DirectTapManager.Instance.directAdInit();
		iMobileManager.Instance.iMobileInit();
		adfurikunManager.Instance.CustomBannerInit();
	}


	//広告を全て表示状態から消すメソッド
	public void AdReset()
	{
		// Hides the four regular slots and leaves nowAdScreen and the center rectangle as they
		// are.
		showIcon(false);
		showBannerBottom(false);
		showBannerTop(false);
		showRectangle(false);
	}

	//起動時に表示する広告
	public void AdBootView()
	{
		AdBootInterStitial();
	}

	//タイトルで表示する広告
	public void AdTitleView()
	{
		// Recorded before the slots are set, so FakeWallViewClose can rebuild this layout.
		nowAdScreen = AdScreen.Title;

		showIcon(false);
		showBannerBottom(true);
		showBannerTop(true);
		showRectangle(false);
	}

	//タイトルヘルプで表示する広告
	public void AdTitleHelpView(bool _setIsVisible)
	{
		nowAdScreen = AdScreen.TitleHelp;
		// Only the bottom banner changes; the icons, top banner and rectangle keep their previous
		// state.
		showBannerBottom(_setIsVisible);
	}

	//セレクトスクリーンで表示する広告
	public void AdStageSelectView()
	{
		nowAdScreen = AdScreen.StageSelect;

		// The second argument true puts the adfurikun icons in their bottom set.
		showIcon(true,true);
		showBannerBottom(true);
		showBannerTop(false);
		showRectangle(false);
	}

	//ゲームで表示する広告
	public void AdGameView()
	{
		nowAdScreen = AdScreen.Game;


		showIcon(false);
		//タブレットなら表示しない
		if(GameBase.Instance.getIOSDEVICE() != GameBase.IOS_DEVICE.iPad){
			showBannerBottom(true);
		}else{
			showBannerBottom(false);
		}

		showBannerTop(false);
		showRectangle(false);
	}

	//ゲームポーズで表示する広告
	public void AdGamePauseView()
	{
		nowAdScreen = AdScreen.GamePause;

		showIcon(true);
		showBannerBottom(true);
		showBannerTop(false);
		showRectangle(true);
	}

	//WebViewで表示する広告
	public void AdWebView()
	{//ひとまず何も表示しないように
		nowAdScreen = AdScreen.WebView;

		// The top WebView banner is not touched here, so it stays as the previous screen left it.
		showIcon(false);
		showBannerBottom(false);
		showRectangle(false);
	}

	//リザルトで表示する広告
	public void AdResultView()
	{
		nowAdScreen = AdScreen.Result;

		showIcon(true);
		showBannerBottom(true);
		showBannerTop(true);
		showRectangle(false);
	}

	//起動時インタースティシャル広告
	public void AdBootInterStitial()
	{
		// Counts boots in DataManager and shows an interstitial every third boot. A stored 0
		// becomes 1, then 2 on the next boot; the third boot reaches 3, shows the ad and saves 0.
		int bootCount = DataManager.Instance.BOOT_INTERSTITIAL_COUNT + 1;

		if(bootCount >= 3){
			bootCount = 0;
			InterstitialOpen();
		}
		// Saved on every boot, including the reset to 0.
		DataManager.Instance.setBOOT_INTERSTITIAL_COUNT(bootCount);
	}

	//タイトルに戻るボタン押下広告
	public void AdTitleBackInterStitial()
	{
		InterstitialOpen();
	}

	//リザルト広告
	public void AdResultInterStitial()
	{
		InterstitialOpen();
	}


	//インタースティシャル広告の表示
	private void InterstitialOpen()
	{
		// State 0 goes to iMobile; 1, or any other value, goes to adfurikun.
		if(getInterStitialState() == 0)
		{
			iMobileManager.Instance.iMobileInterstitial();
		}else{

			//コード内明示宣言で、おすすめ広告表示
			adfurikunManager.Instance.showIntersAd();
		}
	}

	public void WallView()
	{
		// On iOS the wall is the in-game FakeWallView panel rather than a network wall.
		if(GameBase.Instance.isIos() == true){
			FakeWallViewInit();
		}else{
			if(getWallState() == 0)
			{
				iMobileManager.Instance.iMobileWall();
			}else{

				adfurikunManager.Instance.showWallAd();
			}
		}
	}

	public void setAdback(bool _isEnable)
	{
		AdBackPanelObj.SetActive(_isEnable);
	}
	#region iOS向け広告
	private void FakeWallViewInit()
	{
		// Clears every regular slot first, so the panel shows only the center rectangle.
		AdReset();
		FakeWallView.SetActive(true);
		showIcon(false);
		showBannerBottom(false);
		showBannerTop(false);
		showRectangle(false);
		showCenterRectangle(true);
	}
	public void FakeWallViewClose()
	{
		// Hides the center rectangle and the panel, then rebuilds the recorded screen's ads. For
		// screens other than Title and Result, the slots stay hidden.
		showCenterRectangle(false);
		FakeWallView.SetActive(false);
		if(nowAdScreen == AdScreen.Title){
			AdTitleView();
		}else if(nowAdScreen == AdScreen.Result){
			AdResultView();
		}
	}
	#endregion
}
