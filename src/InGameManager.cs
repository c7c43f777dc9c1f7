/*
 * Runs one play session of the Game scene. GameBase hands it the scene root through
 * setGameManagerObj and calls Init, which enables that root and, after the half-second InWait,
 * starts the GameMain coroutine. GameMain clears the shared pause flag in GameBase, hides the
 * select and result screens, fades in, activates GameRootObj and initialises its InGameController.
 * It then idles one frame at a time until GameOver clears isGameMain. InGameFinish then fades out
 * and returns control to GameBase.ResultRootInit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


	/// <summary>
    /// ゲームシーン
    /// </summary>
	public class InGameManager : MonoBehaviour
	{
		const float WAIT_TIME = 0.5f;
		/// <summary>
		/// Supplied by GameBase through setGameManagerObj; setActive throws if it is called before
		/// that.
		/// </summary>
		private GameObject GameManagerObj;
		[SerializeField]
		private GameObject GameRootObj;
		private bool isWait;
		private float waittimer;
		
		/// <summary>
		/// Copied into GameMainTimeScale on every Init; here it is only stored and read back
		/// through getGameMainTimeScale.
		/// </summary>
		public float GAMEMAIN_DEFAULT_TIMESCALE = 1.0f;
		
		private float GameMainTimeScale = 1.0f;
		private bool isGameMain;
		
		private InGameController IGC;
		
		
		public void setGameManagerObj(GameObject _obj){
			GameManagerObj = _obj;
		}
		
		public void setActive(bool _isEnable){
			GameManagerObj.SetActive(_isEnable);
		}
		
		public void GameRootObjSetActive(bool _isActive){
			GameRootObj.SetActive(_isActive);
		}
		
		public GameInput getGameInput(){
			return GetComponent<GameInput>();
		}

		void Start()
		{
			// Mirrors GameBase.Awake: whichever scene opens first loads the other.
			if (!GameObject.Find("GameBase")) {
				Application.LoadLevelAdditive("GameBase");//ベースシーン呼出し
			}
			// The game root stays hidden until GameMain activates it.
			GameRootObjSetActive(false);//ゲームオブジェクトを停止させておく

		}


		/// <summary>
		/// 初期化
		/// </summary>
		/// <returns>The init.</returns>
		public void Init()
		{
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"  GAME START  ");
			setGameMainTimeScale(GAMEMAIN_DEFAULT_TIMESCALE);//ゲームメイン中のみタイムスケールを動かす
			setActive(true);//IGM

			// Stopping by name first means a repeated Init restarts the half-second wait instead
			// of running two waits.
			StopCoroutine("InWait");
			StartCoroutine("InWait");
		}
		
		IEnumerator InWait()
		{
			isWait = true;
			waittimer = 0;
			while(isWait){
				waittimer += Time.deltaTime;
				// At 60 frames per second, waittimer reaches 0.5 after about 30 frames.
				if(waittimer >= WAIT_TIME){
					isWait = false;
				}
				yield return null;
			}
			InitFinish();
		}
		
		/// <summary>
		/// 初期化終了後の実行
		/// </summary>
		/// <returns></returns>
		private void InitFinish()
		{
			StopCoroutine("InWait");
			
			StopCoroutine("GameMain");
			StartCoroutine("GameMain");
		}

		private bool getIsGamePause(){
			return Singleton<GameBase>.Instance.getIsGamePause();
		}

		private void setGameMainTimeScale(float _TimeScale){
			GameMainTimeScale = _TimeScale;
		}
		
		public float getGameMainTimeScale(){
			return GameMainTimeScale;
		}
		
		public bool getIsGameMain(){
			return isGameMain;
		}
		
		
		/// <summary>
		/// ゲームメイン
		/// </summary>
		/// <returns>The main.</returns>
		IEnumerator GameMain()
		{
			// Set here, so a GameOver call during the InWait delay is overwritten and the session
			// still starts.
			isGameMain = true;

			/*初期化*/
			Singleton<GameBase>.Instance.setIsGamePause(false);
			
			Singleton<SelectManager>.Instance.setActive(false);//セレクトシーン停止
			Singleton<ResultManager>.Instance.setActive(false);//リザルトシーン停止

			Singleton<FaderManager>.Instance.FaderFadeInInit();

			GameRootObj.SetActive(true);//インゲーム　活性化

			IGC = GameRootObj.GetComponent<InGameController>();//InGameControllerを取得
			if(IGC != null){
				IGC.Init();
			}

			Singleton<WebViewManager>.Instance.setActive(false);


			// The loop ends on the first frame after GameOver clears isGameMain.
			while(isGameMain){

				if(!getIsGamePause()){
					
				}

				yield return null;
			}
			InGameFinish();
		}
		
		
		
		
		public void GameOver()
		{
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"-- GameOver --");
			isGameMain = false;

		}
		
		
		/// <summary>
		/// ゲームメイン処理終了
		/// </summary>
		/// <returns>The game main finish.</returns>
		private void InGameFinish()
		{
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"-- InGameFinish --");
			StopCoroutine("InGameMain");
			Singleton<FaderManager>.Instance.FaderFadeOutInit();
			// Hands control back to GameBase, which opens the result screen.
			Singleton<GameBase>.Instance.ResultRootInit();
		}		
	}
