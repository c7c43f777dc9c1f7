/*
 * Shows and hides help panels, one rootObj entry per HelpTypes value, and keeps their images
 * matched to the device language through LocalizeImage. Opening a panel refreshes those images.
 * The pause-menu panel also shows its web-view button only when AdManager is not in ad debug mode,
 * and the start help calls spA.OnOffActionInit. helpClose, which GameBase.AllRootDisable also
 * calls, deactivates every panel.
 */
using UnityEngine;


	/// <summary>
    /// ヘルプ所持シーン
    /// </summary>
	public class HelpManager : Singleton<HelpManager>
	{
		[SerializeField]
		private LocalizeImage localize;
		//0	HelpRoot_Title
		//1	HelpRoot_InGameMenu
		//2	HelpRoot_IGStart
		[SerializeField]
		private GameObject[] rootObj;
		
		/*InGamePauseMenu*/
		[SerializeField]
		private GameObject BT_FULLWEBVIEW_InGamePause;
        [SerializeField]
		private SpriteAction spA;
        
		public enum HelpTypes{ Title, InGamePauseMenu, IngameStartHelp }
	
		void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus == true)
            {
                //Projectを閉じるボタン　Homeボタン Backボタン　電話・アラーム着信
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "applicationWillResignActive or onPause : HelpManager");
            }else{
                //ゲーム再開
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "applicationDidBecomeActive or onResume : HelpManager");
				// A resume re-applies the localized sprites.
				localize.ChangeImage();
            }
		}

	    /// <summary>
	    /// ヘルプ開始
	    /// </summary>
	    /// <returns></returns>
		public void helpOpen(HelpTypes _type)
		{
			// The enum value is the array index, so rootObj must hold the panels in HelpTypes
			// order; any panels already open stay open.
			rootObj[(int)_type].SetActive(true);
			localize.ChangeImage();
			if(_type == HelpTypes.InGamePauseMenu){
                if (Singleton<AdManager>.Instance.isAdDebug())
                {
                    BT_FULLWEBVIEW_InGamePause.SetActive(false);
                }
                else
                {
                    BT_FULLWEBVIEW_InGamePause.SetActive(true);
                }
			}
            if (_type == HelpTypes.IngameStartHelp)
            {
                spA.OnOffActionInit();
            }
		}
		
	    /// <summary>
	    /// ヘルプ終了
	    /// </summary>
	    /// <returns></returns>
		public void helpClose()
		{
			// HelpInit closes panels through this same loop.
			for(int i = 0; i < rootObj.Length; i++){
				rootObj[i].SetActive(false);
			}
		}
		
	    /// <summary>
	    /// ヘルプ初期化
	    /// </summary>
	    /// <returns></returns>
		public void HelpInit()
		{
			helpClose();//ヘルプ全部停止しておく
		}
        
	}
