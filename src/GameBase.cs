/*
 * Boots the app and switches between its screens. Awake queues an additive load of the Game scene
 * if one is not present, loads saved data, starts the game-info request and reads display data. A
 * frame later, GameBaseInit deactivates the other screens, attaches the Game object under
 * IngameManagerTransform with its InGameManager disabled, starts the boot-ad timer and opens the
 * title. Each *RootInit method resets input through InitBasicAction before starting its screen.
 * The server reply fills the URL fields and DataManager's ad settings; once AD_STATE_FINISH is
 * set, every resume from pause schedules a new request 30 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;


	/// <summary>
    /// ゲーム開始
    /// </summary>
	public class GameBase : Singleton<GameBase>
	{		
		/// <summary>
		/// Stays null until GameMainAdditive runs in the delayed init, so getIGM, and
		/// InGameRootInit through it, fail if used earlier.
		/// </summary>
		private InGameManager IGM;
		[SerializeField]
        private Transform IngameManagerTransform;
		/// <summary>
		/// Starts true, so the game counts as paused until StartHelpPauseClose or InGameManager's
		/// GameMain clears it; InGameManager reads it through getIsGamePause on every frame of its
		/// main loop.
		/// </summary>
		private bool isGameMainPause = true;
		private bool isGameMainPauseMenuClose;

		
		private GameObject GameSceneObj;

        //---------------------------------------
        //サーバーへ接続に関する設定     
        //---------------------------------------
        public string urlX;
        /// <summary>
        /// Both URLs are overwritten by each successful server reply, with "?locale=jp" appended to
        /// urlZ; until then they hold whatever the Inspector set.
        /// </summary>
        public string urlZ;
        public string urlGameInfo = "http://203.0.113.10/games/get_game.php?game_name=sample_puzzle";
        /// <summary>
        /// Only AdBootWait clears this, after its time limit, and nothing here sets it back to
        /// true, so the boot-ad countdown can finish only once.
        /// </summary>
        private bool isAdBootWait = true;
        private bool isInitWait = true;

        public enum IOS_DEVICE{ NONE = -1, iPhone = 0, iPhoneLong = 1, iPad = 2};
        IOS_DEVICE iosDeviceType = IOS_DEVICE.NONE;

        /// <summary>
        /// Stays 1 unless setAndroidDensity obtains a window manager.
        /// </summary>
        private float androidDensity = 1f;

		
		
		public InGameManager getIGM(){
			return IGM;
		}
		
		public GameObject getGameSceneObj(){
			return GameSceneObj;
		}
		
		public void setIsGamePause(bool _isPause){
			isGameMainPause = _isPause;
		}
		
		public bool getIsGamePause(){
			return isGameMainPause;
		}
		
		/// <summary>
		/// Plays BGM_0002 and clears the shared pause flag, so InGameManager's loop sees the game
		/// as running.
		/// </summary>
		public void StartHelpPauseClose(){
			Singleton<SoundManager>.Instance.PlayBGM(SoundManager.SOUND_ID.BGM_0002);
			setIsGamePause(false);//時間稼動            
		}
		
		public void setIsGamePauseClose(bool _isPauseClose){
			isGameMainPauseMenuClose = _isPauseClose;
		}
		
		public bool getIsGamePauseClose(){
			return isGameMainPauseMenuClose;
		}
		
		
		void Awake()
		{
			// Find only sees active objects named Game; the check avoids a second copy when the
			// Game scene was opened first and loaded this scene itself, as InGameManager.Start
			// does in the other direction.
			if (!GameObject.Find("Game")) {
				Application.LoadLevelAdditive("Game");//InGameシーン呼出し
			}
			AwakeRequest();//各サーバー情報の更新
		}
		
		
		// The Game scene asked for in Awake loads in the next frame: wait for it before the init.
		IEnumerator Start()
		{
			yield return null;
			GameBaseInit();//初期化
		}
		
		
		private void GameMainAdditive()
		{
			// Needs the additive load to have finished; if no active Game object exists, the debug
			// line below throws before anything is attached.
			GameSceneObj = GameObject.Find("Game");//InGame シーンオブジェクトを取得
            Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "GameSceneObj : " + GameSceneObj.name );
			GameSceneObj.transform.parent = IngameManagerTransform;//生存スタイル調整
			IGM = GameSceneObj.GetComponent<InGameManager>();//InGameを取得
			getIGM().setGameManagerObj(GameSceneObj);//IGMにゲームオブジェクト引き渡し
            // Stays disabled until InGameRootInit calls IGM.Init, which enables it again through
            // setActive(true).
            getIGM().setActive(false);//IGM コンポーネント稼動停止
		}

        private void AwakeRequest()
        {
            Singleton<DataManager>.Instance.DataLoad();
            // The request only starts here; its reply is handled later in WaitForRequest, while
            // the rest of this setup runs at once.
            GET(urlGameInfo);
            if (isIos())
            {
                SetIOSDeviceType();
            }else{            
                setAndroidDensity();
            }
            Singleton<AdManager>.Instance.AdInit();
            Singleton<GAManager>.Instance.TrackingInit(GAManager.TrackingType.BOOT);
        }

        //広告wait
        IEnumerator AdBootWait()
        {
            // Counts frame time up to three seconds: at 60 frames per second deltaTime is about
            // 0.0167, so the limit is passed after roughly 180 frames and the loop exits one frame
            // later.
            float InitLimitTime = 3.0f;
            float timer = 0;
            while (isAdBootWait == true)
            {
                timer += Time.deltaTime;
                if (timer > InitLimitTime)
                {
                    isAdBootWait = false;
                }
                yield return null;
            }
            // Reached only once the limit has passed; if the coroutine is stopped first, as
            // SelectRootInit does, AdBootView never runs.
            AdBootWaitFinalize();
        }
        //AdBootWait終了時ファイナライズ
        private void AdBootWaitFinalize()
        {
            StopCoroutine("AdBootWait");
            Singleton<AdManager>.Instance.AdBootView();
        }

        //基本シーン
        public void GameBaseInit()
		{
            // Screens are switched off and input is reset before the Game object is attached and
            // the title opened, so nothing from an earlier state stays active.
            AllRootDisable();//シーンすべて停止
            InitBasicAction();//初期化基本動作
			Singleton<SelectManager>.Instance.setStageSelectButton();//ステージ選択ボタン初期化
			GameMainAdditive();//インタラクションステージロード
			Singleton<AdManager>.Instance.AdReset();//広告HIDE
            //広告wait
            StartCoroutine("AdBootWait");

            // Opens the title at once, while the boot-ad timer keeps running alongside it.
            InitFinalize();
		}
        //InitWait
        IEnumerator InitWait()
        {
            float InitLimitTime = 0f;
            float timer = 0;
            while (isInitWait == true)
            {
                timer += Time.deltaTime;
                if (timer > InitLimitTime)
                {
                    isInitWait = false;
                }
                yield return null;
            }
            InitFinalize();
        }
        //Init
        private void InitFinalize()
        {
            StopCoroutine("InitWait");
            TitleRootInit();
        }
        
        public void TitleRootInit()
		{
            Singleton<SoundManager>.Instance.PlayBGM(SoundManager.SOUND_ID.BGM_0001);//BGM 変更 TITLEBGM
            InitBasicAction();//初期化基本動作
            Singleton<TitleManager>.Instance.Init();
            Singleton<AdManager>.Instance.AdTitleView();
        }
        public void SelectRootInit()
		{
            // GameBaseInit starts AdBootWait by this name, so this string stops it: entering stage
            // select before the three seconds pass cancels the boot ad, and afterwards the call
            // does nothing.
            StopCoroutine("AdBootWait");
            Singleton<SoundManager>.Instance.PlayBGM(SoundManager.SOUND_ID.BGM_0001);//BGM 変更 TITLEBGM
            InitBasicAction();//初期化基本動作
			Singleton<SelectManager>.Instance.Init();
            //---------------------------------------
            //セレクト用広告
            //---------------------------------------
            Singleton<AdManager>.Instance.AdStageSelectView();
            // WaitForRequest switches the web view on after each successful reply; stage select
            // hides it again here.
            Singleton<WebViewManager>.Instance.setActive(false);
            //---------------------------------------
        }
        public void InGameRootInit(int _stage)
		{           
            //---------------------------------------
            InitBasicAction();//初期化基本動作
            // InGameManager then runs the session and calls ResultRootInit itself once GameOver
            // ends it.
            getIGM().Init();//ゲーム初期化
            Singleton<AdManager>.Instance.AdReset();
            //---------------------------------------
        }
        public void ResultRootInit()
		{
            //---------------------------------------
            InitBasicAction();//初期化基本動作
            Singleton<ResultManager>.Instance.Init();//リザルト初期化            
		}

		private void InitBasicAction()
		{            
            // Every screen switch starts from system buttons off and direct tap on.
            AllButtonActive(false);//全てのボタンOFF
            Singleton<SystemInputManager>.Instance.setDirectTapIsActive(true);
		}
        
		//全てのボタンOFF
		private void AllButtonActive(bool _isActive)
		{
            Singleton<SystemInputManager>.Instance.setSystemButtonIsActive(_isActive);
		}
		
		//オブジェクトの停止
		public void AllRootDisable()
		{
			Singleton<HelpManager>.Instance.helpClose();            
			Singleton<TitleManager>.Instance.setActive(false);//タイトルシーン停止
			Singleton<SelectManager>.Instance.setActive(false);//セレクトシーン停止
			Singleton<ResultManager>.Instance.setActive(false);//リザルトシーン停止
		}

        //Server  
        public WWW GET(string url)
        {
            // The WWW request begins when the object is constructed; both callers here ignore the
            // returned object and rely on WaitForRequest.
            WWW www = new WWW(url);
            StartCoroutine(WaitForRequest(www));
            return www;
        }
        //Server ERROR and OK
        IEnumerator WaitForRequest(WWW www)
        {

            // Yielding the WWW suspends the coroutine until the download completes or fails.
            yield return www;

            if (www.error == null)
            {
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "WWW Ok!: " + www.text);
                // Wrapping the text in brackets makes it a JSON array: a single object becomes a
                // list with one dictionary, and several comma-separated objects become several
                // entries. Each pass of the loop overwrites the same fields, so the last entry
                // wins.
                var json = (IList)Json.Deserialize("[" + www.text + "]");
                foreach (IDictionary element in json)
                {
                    Singleton<DataManager>.Instance.AD_IS_DEBUG = 0;//広告セット設定
                    urlX = element["thirdkind_ad_url"].ToString();
                    urlZ = element["thirdkind_app_url"].ToString() + "?locale=jp";
                    
                    Singleton<DataManager>.Instance.AD_ICON_JP = element["ad_icon_type_jp"].ToString();
                    Singleton<DataManager>.Instance.AD_BANNER_JP = element["ad_banner_type_jp"].ToString();
                    Singleton<DataManager>.Instance.AD_INTERSTITIAL_JP = element["ad_interstatial_type_jp"].ToString();
                    Singleton<DataManager>.Instance.AD_ICON_EN = element["ad_icon_type_en"].ToString();
                    Singleton<DataManager>.Instance.AD_BANNER_EN = element["ad_banner_type_en"].ToString();
                    Singleton<DataManager>.Instance.AD_INTERSTITIAL_EN = element["ad_interstatial_type_en"].ToString();
                    // A missing key, or an other_ad value that is not an integer, throws here and
                    // ends the coroutine before AD_STATE_FINISH is set.
                    Singleton<DataManager>.Instance.AD_RECTANGLE = int.Parse(element["other_ad"].ToString());//長方形広告ON,OFF制御
                    Singleton<DataManager>.Instance.AD_WALL = 0;//壁紙ON,OFF制御
                }
                // Set even when the list is empty, for example when the reply has no text and the
                // wrapped string is "[]"; OnApplicationPause checks it before scheduling
                // re-requests.
                Singleton<DataManager>.Instance.AD_STATE_FINISH = 1;//信頼情報受信済み　-> 広告リクエスト発生
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, "WWWX");
                Singleton<WebViewManager>.Instance.setActive(true);
            }
            else
            {
                // On failure no field changes and no retry is scheduled here; a resume triggers a
                // retry only after an earlier success.
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "WWW Error: " + www.error);
            }
        }
        public bool isIos(){
            return false;
        }

        public bool isUnityEditor()
        {
            return false;
        }

        public IOS_DEVICE getIOSDEVICE()
        {
            return IOS_DEVICE.NONE;
        }
        private void SetIOSDeviceType(){
            
        }

        private void setAndroidDensity()
        {
            // Reads DisplayMetrics.density from the current activity through JNI; on a screen with
            // density 2, androidDensity becomes 2.0.
            AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager");

            // If no window manager is returned, androidDensity keeps its default of 1.
            if (windowManager != null)
            {
                AndroidJavaObject disp = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
                AndroidJavaObject dispMetric = new AndroidJavaObject("android.util.DisplayMetrics");
                disp.Call("getMetrics", new object[]{dispMetric});
                androidDensity = dispMetric.Get<float>("density");
            }
        }
        public float getAndroidDensity()
        {
            // Logs the value on every call.
            Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, "getAndroidDensity():" + androidDensity);
            return androidDensity;
        }

        //pauseStatus true Project　close Back　Home
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus == true)
            {
                //Projectを閉じるボタン　Homeボタン Backボタン　電話・アラーム着信
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "applicationWillResignActive or onPause : GameBase");
            }else{
                //ゲーム再開
                Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE, "applicationDidBecomeActive or onResume : GameBase");
                // A resume schedules a new request only after a successful reply has set
                // AD_STATE_FINISH.
                if (Singleton<DataManager>.Instance.AD_STATE_FINISH==1)//情報が取得できていたら
                {
                    adStateRequestInit();
                }
            }
        }
        


        //広告状態の取得呼び出し
        private void adStateRequestInit()
        {
            // Stopping and then starting by name keeps a single timer: resuming at 0 s and again
            // at 10 s restarts the count, which gives one request at 40 s.
            StopCoroutine("adStateRequest");
            StartCoroutine("adStateRequest");
        }
        IEnumerator adStateRequest()
        {
            bool isAdStateRequest = true;
            // Counts 30 seconds of frame time down to zero before fetching again.
            float timer = 30;
            while (isAdStateRequest == true)
            {
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    isAdStateRequest = false;
                }
                yield return null;
            }
            adStateRequestFinalize();
        }
        private void adStateRequestFinalize(){
            StopCoroutine("adStateRequest");
            // A successful reply again overwrites the URL and ad fields and turns the web view
            // back on.
            GET(urlGameInfo);
        }
        
    }
