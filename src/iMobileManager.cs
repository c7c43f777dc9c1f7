/*
 * Wraps the i-mobile Unity plugin. iMobileInit registers each ad kind with the publisher, media
 * and spot IDs, places the icon, banner and rectangle ads, and stores the show ID the plugin
 * returns for each iMobileAdSection. Later calls use those IDs to toggle visibility or to show an
 * ad again at a new vertical position. Wall, interstitial and text pop-up ads are shown on demand.
 * Spot and media IDs are chosen per platform, with an iPad detected from the device model. Nothing
 * here runs in the editor, and the other public calls do nothing until iMobileInit has set
 * ISiMobileInit.
 */
using UnityEngine;

public class iMobileManager : Singleton<iMobileManager> {
	
	/// <summary>
	/// Set only after all registration and placement in iMobileInit have finished. Every public
	/// show or visibility call checks it.
	/// </summary>
	private bool ISiMobileInit;
	
	/// <summary>
	/// Index into showIDs. Each section holds the show ID of one placed ad.
	/// </summary>
	public enum iMobileAdSection {
		ICON_MIDDLE,
		ICON_BOTTOM,
		BANNER_TOP,
		BANNER_BOTTOM,
		HOUSE_AD_TOP,
		RECTANGLE,
		WALL,
		INTERSTITIAL,
		TEXT_POPUP,
		LIMIT,
	}
	
	/// <summary>
	/// Index into both iMobileParams and isRegistered, so the inspector entries must follow this
	/// order. TEXT_POPUP is 14, so iMobileInit needs at least 15 entries when it registers that
	/// kind.
	/// </summary>
	public enum iMobileAdTypes {
		ICON,
		BANNER,
		BIG_BANNER,
		MEDIUM_RECTANGLE,
		TABLET_BANNER,
		TABLET_BIG_BANNER,
		BIG_RECTANGLE,
		SKYSCRAPER,
		WIDE_SKYSCRAPER,
		SQUARE,
		SMALL_SQUARE,
		HALFPAGE,
		WALL,
		INTERSTITIAL,
		TEXT_POPUP,
		LIMIT,
	}
	
	[System.Serializable]
	public struct I_MOBILE_PARAMS{
        public iMobileAdTypes AdType;
		public string SID_Android;
		public string SID_iPhone;
		public string SID_tablet;

		public I_MOBILE_PARAMS(iMobileAdTypes _type,string _sid_Android,string _sid_iPhone,string _sid_tablet){
			AdType = _type;
			SID_Android = _sid_Android;
			SID_iPhone = _sid_iPhone;
			SID_tablet = _sid_tablet;
		}
	}
	
	[SerializeField] 
	private string iM_PID;

	[SerializeField] 
	private string iM_MID_Android;

	[SerializeField] 
	private string iM_MID_iPhone;

	[SerializeField] 
	private string iM_MID_Tablet;
	
	/// <summary>
	/// The text pop-up appears every PopUpRate plays. Zero or less turns it off.
	/// </summary>
	[SerializeField]
	private int PopUpRate;
	
	[SerializeField] 
	private I_MOBILE_PARAMS[] iMobileParams;

	//------------------------------imobile　共通
	
	// SDK初期化
	public void iMobileInit(){
		if(!Singleton<GameBase>.Instance.isUnityEditor()){
			// Both arrays take the length of iMobileParams. A 0 in showIDs means no ad has been
			// placed for that section, and the visibility methods skip such sections.
			isRegistered = new bool[iMobileParams.Length];
			showIDs = new int[iMobileParams.Length];
			
			for(int i=0;i<isRegistered.Length;i++){
				isRegistered[i] = false;
				showIDs[i] = 0;
			}
			
			// ISiMobileInit is set only after this returns, so the gated methods stay inactive
			// while registration and placement run.
			iMobileRegister();
			ISiMobileInit = true;
		}
	}
	
	private string getIMobilePID(){
   		return iM_PID;
   	}
   
   	// 登録有無判定
	private bool[] isRegistered;
   	/// <summary>
   	/// Indexed by iMobileAdTypes. It throws if called before iMobileInit allocates the array.
   	/// </summary>
   	private bool getIsRegistered(iMobileAdTypes _type){
   		return isRegistered[(int)_type];
   	}
   	
   	private void setIsRegistered(iMobileAdTypes _type,bool _isRegistered = false){
   		isRegistered[(int)_type] = _isRegistered;
   	}

	/// <summary>
	/// The show ID the plugin returned for each iMobileAdSection. It is replaced whenever that
	/// section's ad is shown again.
	/// </summary>
	private int[] showIDs;
   	
   	private int getShowIDs(iMobileAdSection _id){
   		return showIDs[(int)_id];
   	}
   	
   	private int getShowIDsINT(int _id){
   		return showIDs[_id];
   	}
   	
   	private void setShowIDs(iMobileAdSection _id,int _showID =0){
   		showIDs[(int)_id] = _showID;
   	}
   	
   	
	
	
	
	// OSに応じてsid取得
   	private string getImobileSID(iMobileAdTypes _type){
   		string sid_str = string.Empty;
   		// On iOS, a device model containing "iPad" picks the tablet spot ID and any other iOS
   		// device picks the iPhone one. Every non-iOS platform uses the Android ID.
   		if(Singleton<GameBase>.Instance.isIos()){
   			if(SystemInfo.deviceModel.Contains("iPad")){
				sid_str = iMobileParams[(int)_type].SID_tablet;
			}else{
				sid_str = iMobileParams[(int)_type].SID_iPhone;
			}
   		}else{
   			sid_str = iMobileParams[(int)_type].SID_Android;
   		}
   		return sid_str;
   	}
   	
   	// 登録
   	private void iMobileRegister(iMobileAdTypes _type){
	    // Each ad kind is registered at most once. The flag is set only after register and start,
	    // so a second call for the same kind does nothing.
	    if (!getIsRegistered(_type)) {
            // OSに応じて、sidを設定
            string sid_str = getImobileSID(_type);
	       	// Wall, interstitial and text pop-up register as full-screen ads. Icon, banner,
	       	// rectangle and any other kind register as inline ads. Each then starts with the same
	       	// spot ID.
	       	switch (_type) {
		        case iMobileAdTypes.ICON:
		        case iMobileAdTypes.BANNER:
		        case iMobileAdTypes.MEDIUM_RECTANGLE:
                    IMobileSdkAdsUnityPlugin.registerInline(getIMobilePID(), getImobileMID(), sid_str);
                    IMobileSdkAdsUnityPlugin.start (sid_str);
		            break;
		        case iMobileAdTypes.WALL:
		        case iMobileAdTypes.INTERSTITIAL:
		        case iMobileAdTypes.TEXT_POPUP:
                    IMobileSdkAdsUnityPlugin.registerFullScreen(getIMobilePID(), getImobileMID(), sid_str);
                    IMobileSdkAdsUnityPlugin.start (sid_str);
		            break;
		        default:
		        	IMobileSdkAdsUnityPlugin.registerInline(getIMobilePID(), getImobileMID(), sid_str);
                    IMobileSdkAdsUnityPlugin.start (sid_str);
		            break;
	        }

            setIsRegistered(_type,true);
        }
    }
    
    // mid 取得
    private string getImobileMID(){
   		// Makes the same platform choice as the spot ID lookup, applied to the three media IDs.
   		string mid_str = string.Empty;
   		if(Singleton<GameBase>.Instance.isIos()){
   			if(SystemInfo.deviceModel.Contains("iPad")){
				mid_str = iM_MID_Tablet;
			}else{
				mid_str = iM_MID_iPhone;
			}
   		}else{
   			mid_str = iM_MID_Android;
   		}
   		return mid_str;
   	}
   	
   	// 登録
   	private void iMobileRegister(){
   		// アイコンとバナー以外は、最初に登録しといて。
		iMobileRegister(iMobileAdTypes.ICON);

        // アイコンの表示位置指定
        if(!Singleton<GameBase>.Instance.isIos()){
            // All three branches place the middle icons at BOTTOM, so the iPhoneLong check does
            // not change the result.
            iMobileIconSetShowID(iMobileAdSection.ICON_MIDDLE,IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM);
        }else{
            if(Singleton<GameBase>.Instance.getIOSDEVICE() == GameBase.IOS_DEVICE.iPhoneLong){
                iMobileIconSetShowID(iMobileAdSection.ICON_MIDDLE,IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM);
            }else{
                iMobileIconSetShowID(iMobileAdSection.ICON_MIDDLE,IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM);
            }
        }
		
		
		// The banner is stored in the BANNER_BOTTOM section but is aligned TOP.
		iMobileRegister(iMobileAdTypes.BANNER);
		iMobileBannerSetShowID(iMobileAdSection.BANNER_BOTTOM,IMobileSdkAdsUnityPlugin.AdValignPosition.TOP);
		
		// The rectangle is placed with TOP_AND_BOTTOM alignment.
		iMobileRegister(iMobileAdTypes.MEDIUM_RECTANGLE);
		iMobileRectangle(iMobileAdSection.RECTANGLE,IMobileSdkAdsUnityPlugin.AdValignPosition.TOP_AND_BOTTOM);
		
		// The full-screen kinds are only registered here. iMobileWall, iMobileInterstitial and
		// iMobileTextPopUp show them later.
		iMobileRegister(iMobileAdTypes.WALL);
		
		iMobileRegister(iMobileAdTypes.INTERSTITIAL);
		
		iMobileRegister(iMobileAdTypes.TEXT_POPUP);
   	}

    // アイコン
    private void iMobileIconSetShowID(iMobileAdSection _section, IMobileSdkAdsUnityPlugin.AdValignPosition _yPos ){
    	
    	// Asks for four icons with black titles and no shadow, and turns titles off on every
    	// platform but iOS. The returned ID is stored for the section and then handed to
    	// setVisible with false.
    	IMobileIconParams iconParams = new IMobileIconParams();
    	iconParams.iconNumber = 4;
    	if(!Singleton<GameBase>.Instance.isIos()){
    		iconParams.iconTitleEnable = false;
    	}
    	
    	// iPad対応のため、タイトル文字色を明示的に指定
    	iconParams.iconTitleFontColor = "#000000";
    	iconParams.iconTitleShadowEnable = false;

        int _id = IMobileSdkAdsUnityPlugin.show (getImobileSID(iMobileAdTypes.ICON),
                                                 IMobileSdkAdsUnityPlugin.AdType.ICON,
                                                 IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                                                 _yPos, iconParams);
		setShowIDs(_section,_id);
		setVisible(_section,false);                                 
		                                                                                  
    }
    
    // 汎用
    public void setVisible(iMobileAdSection _section, bool _isVisible){
    	// Does nothing in the editor, before init, or while the section still holds 0.
    	if(!Singleton<GameBase>.Instance.isUnityEditor() && ISiMobileInit && (getShowIDs(_section) != 0)){
            IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), _isVisible);
		}
    }
	
	// アイコン
    private void iMobileIconSetShowIDZ(iMobileAdSection _section, IMobileSdkAdsUnityPlugin.AdValignPosition _yPos,bool _isVisible){
    	
    	// Like iMobileIconSetShowID, but it applies the requested visibility straight through the
    	// plugin, without setVisible's checks. The new show ID replaces the section's stored one.
    	IMobileIconParams iconParams = new IMobileIconParams();
    	iconParams.iconNumber = 4;
    	if(!Singleton<GameBase>.Instance.isIos()){
    		iconParams.iconTitleEnable = false;
    	}
    	
    	// iPad対応のため、タイトル文字色を明示的に指定
    	iconParams.iconTitleFontColor = "#000000";
    	iconParams.iconTitleShadowEnable = false;

        int _id = IMobileSdkAdsUnityPlugin.show (getImobileSID(iMobileAdTypes.ICON),
                                                 IMobileSdkAdsUnityPlugin.AdType.ICON,
                                                 IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                                                 _yPos, iconParams);
        setShowIDs(_section,_id);
		IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), _isVisible);
                                                                     
    }
    
    // 汎用
    public void setVisibleIcon(iMobileAdSection _section, bool _isVisible, bool _isBottom = false ){
    	// Hiding only turns the current ad off. Showing turns the current ad off, then shows a
    	// fresh icon ad and stores its new ID. The fresh ad goes at BOTTOM when _isBottom is set,
    	// or at the server-set or center position otherwise. The section must already hold a
    	// non-zero ID from its placement during init.
    	if(!Singleton<GameBase>.Instance.isUnityEditor() && ISiMobileInit && (getShowIDs(_section) != 0)){
            if(!_isVisible){
                IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), _isVisible);
            }else{
                IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), false);
                if(_isBottom){
                    iMobileIconSetShowIDZ(_section,IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM,_isVisible);
                }else{
                    iMobileIconSetShowIDZ(_section,IMobileSdkAdsUnityPlugin.AdValignPosition.AD_SERVER_SETTING_OR_CENTER,_isVisible);
                }
            }
		}
    }

    // バナー
    private void iMobileBannerSetShowID(iMobileAdSection _section, IMobileSdkAdsUnityPlugin.AdValignPosition _yPos){
    	
    	// 埋め込み設定用のパラメータ生成
		bool isSmartPhone = true;
		// Only an iPad on iOS counts as not a smartphone. Android tablets pass true.
		if (Singleton<GameBase>.Instance.isIos() && SystemInfo.deviceModel.Contains("iPad")) {
			isSmartPhone = false;
		}
		
		int _id = IMobileSdkAdsUnityPlugin.show (getImobileSID(iMobileAdTypes.BANNER),
                                                 IMobileSdkAdsUnityPlugin.AdType.BANNER,
                                                 IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, 
                                                 _yPos, isSmartPhone);
		setShowIDs(_section,_id);
		setVisible(_section,false);
    }

    public void iMobileWall(){
    	// Portrait orientation is fixed before the wall is shown by its spot ID.
    	if(!Singleton<GameBase>.Instance.isUnityEditor() && ISiMobileInit){
        	// 縦向きオリエンテーションを固定で設定
        	IMobileSdkAdsUnityPlugin.setAdOrientation(IMobileSdkAdsUnityPlugin.ImobileSdkAdsAdOrientation.PORTRAIT);
			LateShowWall();
		}  
    }

	private void LateShowWall(){
        IMobileSdkAdsUnityPlugin.show(getImobileSID(iMobileAdTypes.WALL));
	}

    public void iMobileInterstitial(){
    	// Same gate and portrait setting as the wall, then the interstitial is shown.
    	if(!Singleton<GameBase>.Instance.isUnityEditor() && ISiMobileInit){
        	// 縦向きオリエンテーションを固定で設定
        	IMobileSdkAdsUnityPlugin.setAdOrientation(IMobileSdkAdsUnityPlugin.ImobileSdkAdsAdOrientation.PORTRAIT);
			
			LateShowInterstitial();
		}
    }
	
	private void LateShowInterstitial(){
        IMobileSdkAdsUnityPlugin.show(getImobileSID(iMobileAdTypes.INTERSTITIAL));
	}
	
	
	public void iMobileTextPopUp_CountLimited(){

        // No pop-up appears before any play has been counted. A rate of zero or less turns it off,
        // which also keeps the modulo below from dividing by zero.
        if(Singleton<DataManager>.Instance.PLAY_COUNT == 0){return;}
        if(PopUpRate <= 0){ return; }

        //--------------------------popup更新-------------------------
        if (Singleton<DataManager>.Instance.PLAY_COUNT % PopUpRate == 0) {
            // Shows on every PopUpRate-th play: with a rate of 3, play counts 3, 6 and 9 show it.
            iMobileTextPopUp(); 
        }
	}
	
	public void iMobileTextPopUp(){
    	// Same gate and portrait setting as the other full-screen ads.
    	if(!Singleton<GameBase>.Instance.isUnityEditor() && ISiMobileInit){
        	// 縦向きオリエンテーションを固定で設定
        	IMobileSdkAdsUnityPlugin.setAdOrientation(IMobileSdkAdsUnityPlugin.ImobileSdkAdsAdOrientation.PORTRAIT);
			
			LateShowTextPopUp();
		}
    }
	
	private void LateShowTextPopUp(){
        IMobileSdkAdsUnityPlugin.show(getImobileSID(iMobileAdTypes.TEXT_POPUP));
	}
	
	
	// 四角いやつ
	private void iMobileRectangle(iMobileAdSection _section, IMobileSdkAdsUnityPlugin.AdValignPosition _yPos){
		// Shows the rectangle ad, stores its ID for the section and passes that ID to setVisible
		// with false.
		int _id = IMobileSdkAdsUnityPlugin.show (getImobileSID(iMobileAdTypes.MEDIUM_RECTANGLE),
                                                 IMobileSdkAdsUnityPlugin.AdType.MEDIUM_RECTANGLE,
                                                 IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                                                 _yPos, false);
        setShowIDs(_section,_id);
		setVisible(_section,false);
	}
	
	// 四角いやつ
	private void iMobileRectangleSetShowIDZ(iMobileAdSection _section, IMobileSdkAdsUnityPlugin.AdValignPosition _yPos,bool _isVisible){
		// Shows the rectangle again at a new alignment and applies visibility directly, replacing
		// the section's stored ID.
		int _id = IMobileSdkAdsUnityPlugin.show (getImobileSID(iMobileAdTypes.MEDIUM_RECTANGLE),
                                                 IMobileSdkAdsUnityPlugin.AdType.MEDIUM_RECTANGLE,
                                                 IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                                                 _yPos, false);
        setShowIDs(_section,_id);
		IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), _isVisible);
	}
	
	
	public void setVisibleRectangle(iMobileAdSection _section,bool _isVisible,bool _isCenter = false){
		// Same flow as setVisibleIcon. Hiding just turns the current ad off. Showing hides it,
		// then shows it again at CENTER when _isCenter is set or at TOP_AND_BOTTOM otherwise.
		if(!Singleton<GameBase>.Instance.isUnityEditor() && ISiMobileInit && (getShowIDs(_section) != 0)){
            if(!_isVisible){
                IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), _isVisible);
            }else{
                IMobileSdkAdsUnityPlugin.setVisibility(getShowIDs(_section), false);
                if(_isCenter){
                    iMobileRectangleSetShowIDZ(_section,IMobileSdkAdsUnityPlugin.AdValignPosition.CENTER,_isVisible);
                }else{
                    iMobileRectangleSetShowIDZ(_section,IMobileSdkAdsUnityPlugin.AdValignPosition.TOP_AND_BOTTOM,_isVisible);
                }
            }
		}
	}
}
