/*
 * Drives the Adfurikun ad SDK through an AdfurikunUtility component on the same object: it shows a
 * bottom banner, a wall ad and an interstitial, and builds a fixed set of custom-size icon and
 * rectangle ads. CustomBannerInit adds ten custom-size ads in CUSTOM_BANNER_INDEX order, and the
 * setVisible methods later refer to those ads by the same enum values cast to int. Ad positions
 * are worked out in pixels from Screen size and the density reported by GameBase, with ad sizes
 * given in density units. Outside the editor, the wall and interstitial calls set AdManager's
 * ad-back flag, and the private close and not-displayed handlers clear it again. Every step also
 * writes to DebugLogManager's ad webview screen.
 */
using UnityEngine;

/// <summary>
/// The Singleton base gives one shared instance. Every ad call fetches AdfurikunUtility with
/// GetComponent at the moment it runs, so that component has to sit on this same GameObject or the
/// call throws a NullReferenceException.
/// </summary>
public class adfurikunManager : Singleton<adfurikunManager> {

	/// <summary>
	/// These values index AdParams directly, so the inspector entries must follow this order. The
	/// eight iOS kinds take 0-7 and the Android kinds take 8-15, and LIMIT equals 16, the count of
	/// real kinds.
	/// </summary>
	public enum AdTypes{
		
		// iOS
		iOS_BANNER,
		iOS_ICON_1,
		iOS_ICON_2,
		iOS_ICON_3,
		iOS_ICON_4,
		iOS_INTERSTITIAL,
		iOS_RECTANGLE,
		iOS_WALL,
		
		AND_BANNER,
		AND_ICON_1,
		AND_ICON_2,
		AND_ICON_3,
		AND_ICON_4,
		AND_INTERSTITIAL,
		AND_RECTANGLE,
		AND_WALL,
		
		LIMIT,
	}
	
	[System.Serializable]
	public struct Ad_PARAMS{
        public AdTypes AdType;
		public string AdID;

		public Ad_PARAMS(AdTypes _type,string _AdID){
			AdType = _type;
			AdID = _AdID;
		}
	}
	
	[SerializeField] 
	private string iOSAppID;

	[SerializeField] 
	private string AndAppID;
	
	/// <summary>
	/// Passed to the utility's wall and interstitial show calls.
	/// </summary>
	[SerializeField] 
	private GameObject adfurikunObj;
	
	/// <summary>
	/// getAdID reads the entries of AND_ICON_1 to AND_ICON_4 and AND_RECTANGLE, so this array must
	/// hold at least 15 entries in AdTypes order or lookups throw.
	/// </summary>
	[SerializeField] 
	private Ad_PARAMS[] AdParams;


	/// <summary>
	/// Values 0-9 follow the order in which CustomBannerInit adds the custom-size ads, and they are
	/// passed as ints to show or hide them. The iOSLong entries are the second, lower icon row on
	/// every platform. RECTANGLE and CENTER_RECTANGLE share one ad ID.
	/// </summary>
	public enum CUSTOM_BANNER_INDEX{
		
		ICON_1,		//左
		ICON_2,		//真ん中左
		ICON_3,		//真ん中右
		ICON_4,		//右
		RECTANGLE,	//四角いやつ
		
		iOSLongICON_1,	//左
		iOSLongICON_2,	//真ん中左
		iOSLongICON_3,	//真ん中右
		iOSLongICON_4,	//右
		CENTER_RECTANGLE,	//四角いやつ
	}
	
	
	public enum iOSCustomBannerPositionX{          // カスタムサイズバナーの横位置指定
		CENTER = 0,
		ICON1 = 1,	//左
		ICON2,		//真ん中左
		ICON3,		//真ん中右
		ICON4,		//右
	};
	
	/// <summary>
	/// CustomBannerInit passes ICON_BOTTOM, which is 3, as the Y argument for the lower icon row on
	/// iOS, in place of a pixel coordinate.
	/// </summary>
	public enum iOSCustomBannerPositionY{          // カスタムサイズバナーの縦位置指定
		CENTER = 0,
		TOP,	//上
		BOTTOM,	//下
		ICON_BOTTOM,	//アイコンの下
		ICON_CENTER_iPhone4,	// アイコンの中段
		RECTANGLE_DOWNTOP,		//四角いやつの上上段
	};
	//-----------------------------------------------------






	//------------------------------AD　共通
	public void setVisibleBannerBottom( bool _isVisible){
		
        // Shows or hides the utility's banner at index 1. There is no editor check here, so the
        // utility is called in the editor as well.
        if(_isVisible){
            GetComponent<AdfurikunUtility>().showBannerAd(1);
        }else{
            GetComponent<AdfurikunUtility>().hideBannerAd(1);
        }
    }
	
	// 広告一覧
	public void showWallAd(){
		// The flag is set before the show call, and AdfurikunWallAdClose or
		// AdfurikunWallAdNotDisplayed clears it afterwards.
		if(!Singleton<GameBase>.Instance.isUnityEditor()){
			Singleton<AdManager>.Instance.setAdback(true);
		}
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"showWallAd");
		GetComponent<AdfurikunUtility>().showWallAd(adfurikunObj);
		
	}

	// インタースティシャル
	public void showIntersAd(){
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"showIntersAd");
		if(!Singleton<GameBase>.Instance.isUnityEditor()){
			Singleton<AdManager>.Instance.setAdback(true);
		}
		// Index 0 picks the interstitial. The close callbacks receive an index, but they only use
		// it in their log text.
		GetComponent<AdfurikunUtility>().showIntersAd(adfurikunObj,0);
	}
	
	// インタースティシャルのコールバック
	private void AdfurikunWallAdClose(){
		Singleton<AdManager>.Instance.setAdback(false);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"AdfurikunWallAdClose");
		
	}
	private void AdfurikunWallAdNotDisplayed(){
		Singleton<AdManager>.Instance.setAdback(false);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"AdfurikunWallAdNotDisplayed");
	}
	
	private void AdfurikunIntersAdClose(int index){
		Singleton<AdManager>.Instance.setAdback(false);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,index + ":AdfurikunIntersAdClose");
	}
	
	private void AdfurikunIntersAdCustomClose(int index){
		Singleton<AdManager>.Instance.setAdback(false);
		Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,index + ":AdfurikunIntersAdCustomClose");
	}
	
	private void AdfurikunIntersAdNotDisplayed(int index){
		Singleton<AdManager>.Instance.setAdback(false);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,index + ":AdfurikunIntersAdNotDisplayed");
	}
	
	
	// 四角いの座標計算
	private int getRectanglePositionX(){
		// Centers a rectangle 300 units wide. Its pixel width is 300 times the density plus 0.5,
		// and X is half of the leftover width, truncated. Example: Screen.width 1080 and density
		// 3.0 give a width of 900.5, a margin of 179.5 and a posX of 89. A screen narrower than
		// the box gives a negative X.
		int posX = 0;

        float aDens = Singleton<GameBase>.Instance.getAndroidDensity();
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"AD:" + aDens);
        int scSizeX = Screen.width;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"scSizeX:" + scSizeX);

		float rectAngleSize = ((300 * aDens) + 0.5f);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"rectAngleSize:" + rectAngleSize);

		// 画面位置合わせ
		float margin = (scSizeX - rectAngleSize);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"margin:" + margin + "|" + "margin:" + (margin * 0.5f));
        // x座標
        posX = (int)(margin * 0.5);

        return posX;
    }

    private int getRectanglePositionY(){
        // Returns one tenth of the screen height minus one, so a height of 1920 gives 191. The
        // 250-unit size computed below only reaches the log.
        float aDens = Singleton<GameBase>.Instance.getAndroidDensity();

        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"AD:" + aDens);
        int scSizeY = Screen.height;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, "scSizeY:" + scSizeY);

        float rectAngleSize = ((250 * aDens) + 0.5f);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, "rectAngleSize:" + rectAngleSize);

        // 画面位置合わせ
        // Integer division comes first, so heights under 10 give -1.
        return (scSizeY / 10 * 1) - 1;
    }
    
    
    private int getCenterRectanglePositionY(){
        // The centered rectangle always gets Y 0.
        return 0;
    }

    
    private int getIconPositionX(int _index){
        // Spreads four icons, each 73 units wide, across the width. The spare width is cut into
        // eight equal parts, one on each side of every icon, so the outer edges get one part and
        // each gap between icons gets two. Example: width 1080 and density 3.0 give an icon of
        // 219.5, a margin of 202 and a part of 25.25, so indexes 0-3 get X values of 25, 295, 565
        // and 835. It returns 0 when the icons don't fit (margin zero or less) or when the index
        // is outside 0-3.
        int posX = 0;
        int scSizeX = 0;
        float rectAngleSize = 0;
        
        // 間隔
        float margin = 0;
        
        float aDens = Singleton<GameBase>.Instance.getAndroidDensity();
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"aDens:" + aDens);
        scSizeX = Screen.width;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"scSizeX:" + scSizeX);
        
        rectAngleSize = (73 * aDens) + 0.5f;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"rectAngleSize:" + rectAngleSize);
        
        // 画面位置合わせ
        margin = (scSizeX - rectAngleSize*4);
        if(margin>0){
        	float wWidth = margin/8;
			if(_index==0){
				posX = (int)wWidth;
			}else if(_index==1){
				posX = (int)((wWidth*3)+(rectAngleSize));
			}else if(_index==2){
				posX = (int)((wWidth*5)+(rectAngleSize*2));
			}else if(_index==3){
                posX = (int)((wWidth*7)+(rectAngleSize*3));
            }
		}
		return posX;
	}
	 
	
	private int getIconPositionY(){
        // Centers an icon 75 units tall on the line at 70% of the screen height, less one pixel.
        // scSizeY/10 is integer division, done before the multiply. Example: height 1920 and
        // density 3.0 give 1344 minus 112.75 minus 1, which truncates to 1230.
        int scSizeY = 0;
        float rectAngleSize = 0;
        int iconY = 0;
        
        float aDens = Singleton<GameBase>.Instance.getAndroidDensity();
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"aDens:" + aDens);
        
        // 端末ごとのピクセル計算
        scSizeY = Screen.height;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"scSizeY:" + scSizeY);
        
        rectAngleSize = (75 * aDens) + 0.5f;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"rectAngleSize:" + rectAngleSize);
        
        
        // 画面位置合わせ
        iconY = (int)(((scSizeY/10 * 7) - (rectAngleSize / 2)) - 1);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"iconY:" + iconY);
        return iconY;
    }
    
    
    private int  getBottomIconPositionY(){
        // Same sum as getIconPositionY but at 85% of the height. With a height of 1920 and density
        // 3.0, 192 times 8.5 is 1632, which gives 1518. Only the lower icon row on non-iOS
        // platforms uses it.
        int scSizeY = 0;
        float rectAngleSize = 0;
        int iconY = 0;
        
        float aDens = Singleton<GameBase>.Instance.getAndroidDensity();
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"aDens:" + aDens);
        
        // 端末ごとのピクセル計算
        scSizeY = Screen.height;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"scSizeY:" + scSizeY);
        
        rectAngleSize = (75 * aDens) + 0.5f;
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"rectAngleSize:" + rectAngleSize);
        
        
        // 画面位置合わせ
        iconY = (int)((scSizeY / 10 *8.5f) - (rectAngleSize / 2) - 1);
        Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW,"iconY:" + iconY);
        return iconY;
    }
    
    private string getAdID(CUSTOM_BANNER_INDEX _index){
    	// Maps each custom slot to an ID from the Android entries of AdParams, on iOS as well.
    	// Both icon rows share the ICON_1-4 IDs, and both rectangles share AND_RECTANGLE. Every
    	// enum value has a case, so the empty default only comes back for an int cast outside 0-9.
    	string adID_str = string.Empty;
    	
    	switch(_index){
			case CUSTOM_BANNER_INDEX.ICON_1:
			case CUSTOM_BANNER_INDEX.iOSLongICON_1:
				adID_str = AdParams[(int)AdTypes.AND_ICON_1].AdID;
				break;
			case CUSTOM_BANNER_INDEX.ICON_2:
			case CUSTOM_BANNER_INDEX.iOSLongICON_2:
				adID_str = AdParams[(int)AdTypes.AND_ICON_2].AdID;
				break;
			case CUSTOM_BANNER_INDEX.ICON_3:
			case CUSTOM_BANNER_INDEX.iOSLongICON_3:
				adID_str = AdParams[(int)AdTypes.AND_ICON_3].AdID;
				break;
			case CUSTOM_BANNER_INDEX.ICON_4:
			case CUSTOM_BANNER_INDEX.iOSLongICON_4:
				adID_str = AdParams[(int)AdTypes.AND_ICON_4].AdID;
				break;
			case CUSTOM_BANNER_INDEX.RECTANGLE:
			case CUSTOM_BANNER_INDEX.CENTER_RECTANGLE:
				adID_str = AdParams[(int)AdTypes.AND_RECTANGLE].AdID;
				break;
    	}
    	
    	return adID_str;
    }
    
    public void CustomBannerInit(){
		// Adds the ads in enum order: the upper icons (0-3), the top rectangle (4), the lower
		// icons (5-8) and then the center rectangle (9). Keep this order matched to
		// CUSTOM_BANNER_INDEX, because the setVisible methods pass those values as indexes. Every
		// ad uses no transition and _isLongWord set to false.
		bool _isLongWord = false;
		// インスタンスの生成
		GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_1),getIconPositionX(0), getIconPositionY(),
														 AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);

		GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_2),getIconPositionX(1), getIconPositionY(),
														 AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
        
        GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_3),getIconPositionX(2), getIconPositionY(),
														 AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
        
        GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_4),getIconPositionX(3), getIconPositionY(),
														 AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
														 
		// The rectangle uses BANNER_RECT_SIZE, with the centering X and the one-tenth-height Y.
		GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.RECTANGLE),getRectanglePositionX(), getRectanglePositionY(), 
														 AdfurikunUtility.AdSize.BANNER_RECT_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
														 						
        // Non-iOS platforms give the lower row a pixel Y at 85% of the height. iOS gives it the
        // ICON_BOTTOM enum value 3 instead, while X stays in pixels on both.
        if(!Singleton<GameBase>.Instance.isIos()){
            //------ボトムHIGH-------------
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_1),getIconPositionX(0), getBottomIconPositionY(),
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
            
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_2),getIconPositionX(1), getBottomIconPositionY(),
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
            
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_3),getIconPositionX(2), getBottomIconPositionY(),
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
            
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_4),getIconPositionX(3), getBottomIconPositionY(),
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
                                                             
           
        }else{
            //------ボトムLONG-------------
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_1),getIconPositionX(0), (int)adfurikunManager.iOSCustomBannerPositionY.ICON_BOTTOM,
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
            
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_2),getIconPositionX(1), (int)adfurikunManager.iOSCustomBannerPositionY.ICON_BOTTOM,
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
            
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_3),getIconPositionX(2), (int)adfurikunManager.iOSCustomBannerPositionY.ICON_BOTTOM,
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);
            
            GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.ICON_4),getIconPositionX(3), (int)adfurikunManager.iOSCustomBannerPositionY.ICON_BOTTOM,
                                                             AdfurikunUtility.AdSize.BANNER_SQUARE_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);

        }
        
        // Added last so that it takes index 9, CENTER_RECTANGLE. It reuses the rectangle's X with
        // a Y of 0.
        GetComponent<AdfurikunUtility>().addCustomSizeAd(getAdID(CUSTOM_BANNER_INDEX.CENTER_RECTANGLE),getRectanglePositionX(), getCenterRectanglePositionY(), 
														 AdfurikunUtility.AdSize.BANNER_RECT_SIZE, AdfurikunBannerAd.AndroidTransition.NONE,_isLongWord);

        
	}
	
    /// <summary>
    /// Shows or hides custom ads 0-3, the upper icon row, as one group.
    /// </summary>
    public void setVisibleIcons( bool _isVisible){
        if(_isVisible){
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_1);
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_2);
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_3);
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_4);
        }else{
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_1);
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_2);
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_3);
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.ICON_4);
        }
    }
	
    /// <summary>
    /// Acts on custom ads 5-8, the lower row that was added with the bottom Y or ICON_BOTTOM.
    /// </summary>
    public void setVisibleBottomIcons( bool _isVisible){
        if(_isVisible){
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_1);
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_2);
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_3);
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_4);
        }else{
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_1);
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_2);
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_3);
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.iOSLongICON_4);
        }
    }
    
    /// <summary>
    /// Index 4 is the rectangle placed at one tenth of the height.
    /// </summary>
    public void setVisibleRectangle( bool _isVisible){
		if(_isVisible){
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.RECTANGLE);
        }else{
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.RECTANGLE);
        }
	}
	
    /// <summary>
    /// Index 9 is the rectangle added with Y 0.
    /// </summary>
    public void setVisibleCenterRectangle( bool _isVisible){
        if(_isVisible){
            GetComponent<AdfurikunUtility>().showCustomSizeAd((int)CUSTOM_BANNER_INDEX.CENTER_RECTANGLE);
        }else{
            GetComponent<AdfurikunUtility>().hideCustomSizeAd((int)CUSTOM_BANNER_INDEX.CENTER_RECTANGLE);
        }
    }
	

}
