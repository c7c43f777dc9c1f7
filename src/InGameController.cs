/*
 * Runs one stage of a line-tracing puzzle in which the player drags from grid point to grid point,
 * lighting segments that join neighbours in the stage's route. Init prepares the screen, setGrids
 * builds the points and dark route lines from the stage config, and GameStart either plays music
 * or holds the first stage paused for its help. Update calls touch each frame: a press starts or
 * resumes a lit line, a drag connects points, and a release retracts the line left hanging. Undo
 * and Reset remove committed segments. Lighting as many distinct route segments as the route has
 * steps, or calling GiveUp, sets isGameEnd and about one second later hands a clear or failure
 * result to GameBase's in-game manager.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Several flags gate input. touch checks GameBase pause, isGameEnd, isClear and isDeleteLightLine
/// first. Undo, Reset and GiveUp refuse while isDrag is set, so segments are only removed between
/// drags.
/// </summary>
public class InGameController : MonoBehaviour
{
	//game start play menu.

	[SerializeField]
	private GameObject efRootObj;
	/// <summary>
	/// Per-run parent for pointer effect objects. Init replaces it with a fresh copy of efRootObj,
	/// and gameClear and gameOver destroy it together with the effects spawned under it.
	/// </summary>
	private GameObject efRoot;

	[SerializeField]
	private Camera GameCamera2D;
	[SerializeField]
	private StageSelectButton StageViewObj;

	private bool isGameMake;
	private bool isGameEnd;

	/// <summary>
	/// Layer parents by index: 0 holds the dark route lines, 1 the lit lines and 2 the grid points.
	/// </summary>
	[SerializeField]
	private GameObject[] GridRoot;
	[SerializeField]
	private GameObject GridObj;
	[SerializeField]
	private RectTransform rectT1;
	[SerializeField]
	private RectTransform centerRectT;
	/// <summary>
	/// Next free slot in gObj and gRectT. Slot 0 is never filled, so object numbers start at 1 and
	/// 0 means no point in hitGridObj and overGrid. After setGrids it is one past the last point
	/// and bounds the hit-test loops.
	/// </summary>
	int objIndex = 1;
	/// <summary>
	/// Lattice cell numbers, 1 to Grids*Grids, that carry a point, read from the stage's Grids
	/// JSON.
	/// </summary>
	int[] grids;
	/// <summary>
	/// Stage route as object numbers, meaning positions in lattice scan order rather than cell
	/// numbers; each pair of consecutive entries is one segment.
	/// </summary>
	int[] Routing;
	GameObject[] gObj;
	RectTransform[] gRectT;
	GameObject[] DarkLines;
	GameObject[] LightLines;
	/// <summary>
	/// Points reached so far: [0] is the start point and [k] the point reached by the k-th
	/// committed segment. Unused slots stay 0.
	/// </summary>
	int[] actionRoots;
	/// <summary>
	/// Count of committed segments, which is also the index of the lit line currently hanging from
	/// the endpoint.
	/// </summary>
	int actionCount;
	int gridIndex;
	bool isDrag;
	/// <summary>
	/// Object number of the trace's current endpoint, or 0 when no trace is started.
	/// </summary>
	int hitGridObj;
	int overGrid;
	bool isEffectMake;
	Vector3 ptEffectPos = Vector3.zero;
	float ptEfDelTime;
	/// <summary>
	/// Half-width, in local UI units, of the square hit box around each point; scaled once by
	/// gridrate.
	/// </summary>
	float gridHitRect = 40f;
	float GridSize = 16f;
	/// <summary>
	/// Side of the square lattice. With GridSize 16, the points span -256 to 256 on each axis
	/// before gridrate is applied.
	/// </summary>
	int Grids = 33;
	float LightLineWidth = 14f;
	float DarkLineWidth = 12f;
	float GridImageSize = 36f;
	float anchorXdefault = 0.5f;
	float anchorYdefault = 0.55f;
	float efPtWait = 0.15f;
	bool isClear = false;
	[SerializeField]
	private GameObject DrakLineObj;
	[SerializeField]
	private GameObject LightLineObj;
	/// <summary>
	/// Set while a lit line is being retracted; touch ignores input until
	/// LightLineDeleteActionFinalize clears it.
	/// </summary>
	bool isDeleteLightLine;

	[SerializeField]
	private GameObject efTouch;
	private GameObject efTouchObj;

	[SerializeField]
	private Sprite BaseGridSprite;
	[SerializeField]
	private Sprite ActiveGridSprite;

	/// <summary>
	/// Pitch of the connect sound. It rises by sound_Pitch_Rate per segment, so three connections
	/// give 1.09, and Undo lowers it again but not below 1.0.
	/// </summary>
	float sound_Pitch = 1.0f;
	float sound_Pitch_Rate = 0.03f;

	/// <summary>
	/// Indices into UIimages used by UI_Resize: BG is 0, Chara 1 and Ad 2.
	/// </summary>
	public enum UIimageNames{
		BG,
		Chara,
		Ad
	}
	private bool isRateChange = false;
	/// <summary>
	/// Board scale: 0.75 on iPad, otherwise 1. isRateChange makes setGrids apply it to the size
	/// fields only once, since setGrids runs on every Init.
	/// </summary>
	private float gridrate = 1f;

	[SerializeField]
	private Image[] UIimages;

	void Update ()
	{
		//タッチ動作
		touch();
	}

	/// <summary>
	/// Rebuilds the board for the selected stage. isGameMake stays false until setGrids finishes,
	/// so OnApplicationPause does nothing in the meantime.
	/// </summary>
	public void Init()
	{
		// When the OS language is not Japanese, the StageView frame gets the English score image,
		// provided the resource loads.
		if (Singleton<DataManager>.Instance.OS_LANGUAGE != DataManager.OS_LANGUAGE_TYPES.JP) {
			Image mainFrame = GameObject.Find("StageView").GetComponent<Image>();
			Sprite sprt = Resources.Load("images/main_frame_score_en", typeof(Sprite)) as Sprite;
			if(sprt)
				mainFrame.sprite = sprt;
		}
		isGameMake = false;
		Singleton<SystemInputManager>.Instance.setSystemButtonIsActive (true);

		// Players who have not passed the first stage see the start help, and GameStart also
		// pauses the game in that case.
		if (Singleton<DataManager>.Instance.USER_MAX_STAGE <= 1) {
			Singleton<HelpManager>.Instance.helpOpen (HelpManager.HelpTypes.IngameStartHelp);
		}

		//ゲームスタート
		StageViewObj.setLinkedStage (Singleton<DataManager>.Instance.USER_SELECTED_STAGE );
		StageViewObj.numbersIsActive ();

		Singleton<SoundManager>.Instance.StopAllBGM ();

		// A fresh effect root each run drops any pointer effects left over from the previous
		// stage.
		Destroy (efRoot);
		efRoot = Instantiate(efRootObj);
		efRoot.transform.parent = transform;
		setGrids();
		GameStart();
	}

	/// <summary>
	/// On the first stage the game is held paused with music stopped; touch checks the pause flag,
	/// so no input is taken. Otherwise the stage BGM plays.
	/// </summary>
	public void GameStart()
	{
		isGameEnd = false;
		Singleton<AdManager>.Instance.AdGameView ();
		if(Singleton<DataManager>.Instance.USER_MAX_STAGE <= 1){
			Singleton<SoundManager>.Instance.StopAllBGM ();
			GameStartPause(); //ゲームスタートアップ。プレイチュートリアル用。

		}else{
			Singleton<SoundManager>.Instance.PlayBGM (SoundManager.SOUND_ID.BGM_0002);
		}
	}

	public void GameStartPause()
	{
		Singleton<GameBase>.Instance.setIsGamePause (true);
	}

	/// <summary>
	/// Opens the pause menu. It is ignored after the game ends or while already paused, which also
	/// makes repeated resume callbacks harmless.
	/// </summary>
	public void InGamePause()
	{
		if (isGameEnd)
			return;
		if (Singleton<GameBase>.Instance.getIsGamePause ())
			return;
		Singleton<SoundManager>.Instance.PlaySE (SoundManager.SOUND_ID.SE_0002);
		// With sound enabled, VOLUME_OFF(false) is called here and VOLUME_ON(false) is called in
		// InGamePauseOut under the same condition, so the two calls stay paired.
		if (Singleton<DataManager>.Instance.IS_SOUND_ON == 1)
			Singleton<SoundManager>.Instance.VOLUME_OFF(false); //ゲームをポーズした際にBGMや効果音が聞こえるように一時的にボリューム設定を処理する。終了時には元の状態に戻される。
		Singleton<AdManager>.Instance.AdGamePauseView();
		Singleton<GameBase>.Instance.setIsGamePauseClose(false); //ポーズメニューの終了スイッチを初期化。
		Singleton<GameBase>.Instance.setIsGamePause (true);
		Singleton<HelpManager>.Instance.helpOpen (HelpManager.HelpTypes.InGamePauseMenu);

		// Restarting the coroutine by name keeps only one pause watcher running.
		StopCoroutine ("IngamePause");
		StartCoroutine ("IngamePause");
	}

	/// <summary>
	/// Polls GameBase's pause flag once per frame. The frame after it clears, the ad view and
	/// volume are restored.
	/// </summary>
	private IEnumerator IngamePause()
	{
		bool isPause = true;
		while(isPause){
			if (!Singleton<GameBase>.Instance.getIsGamePause ()) {
				isPause = false;
			}
			yield return null;
		}
		InGamePauseOut ();
	}

	public void InGamePauseOut()
	{
		Singleton<AdManager>.Instance.AdGameView ();
		StopCoroutine ("IngamePause");
		if (Singleton<DataManager>.Instance.IS_SOUND_ON == 1)
			Singleton<SoundManager>.Instance.VOLUME_ON(false);
	}

	/// <summary>
	/// Marks the game ended at once, which blocks touch, InGamePause, Undo, Reset and GiveUp, then
	/// restarts the delayed result coroutine with the clear flag.
	/// </summary>
	void GameEndWaitInit(bool _isClear = true)
	{
		isGameEnd = true;
		Singleton<SoundManager>.Instance.StopAllBGM ();
		StopCoroutine ("GameEndWait");
		StartCoroutine ("GameEndWait",_isClear);
	}

	/// <summary>
	/// Counts down 1.0 second of frame time before reporting, so the final line stays visible; the
	/// loop ends on the first frame where the timer reaches 0.
	/// </summary>
	IEnumerator GameEndWait(bool _isClear = true)
	{
		bool isWait = true;
		float waittimer = 1.0f;
		while(isWait){
			waittimer -= Time.deltaTime;
			if(waittimer <= 0f){
				isWait = false;
			}
			yield return null;
		}
		if(_isClear){
			gameClear();
		}else{
			gameOver();
		}
	}

	/// <summary>
	/// gameOver and gameClear differ only in the result type they write before calling GameOver on
	/// GameBase's in-game manager. Both act only while that manager reports the game main state.
	/// </summary>
	private void gameOver ()
	{
		if(Singleton<GameBase>.Instance.getIGM().getIsGameMain()){
			Singleton<DataManager>.Instance.RESULT_TYPE = DataManager.RESULT_TYPES.RESULT_TYPE_GAMEFAILD;
			Destroy (efRoot);
			Singleton<GameBase>.Instance.getIGM().GameOver();
		}
	}

	private void gameClear ()
	{
		if(Singleton<GameBase>.Instance.getIGM().getIsGameMain()){
			Singleton<DataManager>.Instance.RESULT_TYPE = DataManager.RESULT_TYPES.RESULT_TYPE_GAMECLEAR;
			Destroy (efRoot);
			Singleton<GameBase>.Instance.getIGM().GameOver();
		}
	}

	/// <summary>
	/// Unity calls this when the app loses or regains focus. On resume, once the board is built, it
	/// opens the pause menu.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (!isGameMake)
			return;
		if (pauseStatus) {
			Singleton<DebugLogManager>.Instance.setdebugText (DebugLogManager.SCREEN_TYPES.INGAME, "applicationWillResignActive or onPause : GameBase");
		} else {
			Singleton<DebugLogManager>.Instance.setdebugText (DebugLogManager.SCREEN_TYPES.INGAME, "applicationDidBecomeActive or onResume : GameBase");
			InGamePause ();
		}
	}

	/// <summary>
	/// Linear scan of grids that returns true if _id appears anywhere, so duplicate entries still
	/// give only one point. setGrids calls it once for each lattice cell.
	/// </summary>
	bool checkGridIndex(int _id)
	{
		bool isGridObj = false;
		for (int i = 0; i < grids.Length; i++) {
			if(_id == grids[i])
				isGridObj = true;
		}
		return isGridObj;
	}

	public void setGrids()
	{
		//iPadではリサイズ。
		if(!isRateChange){
			// On iOS iPads the board and its hit box shrink to 75%: gridHitRect 40 becomes 30 and
			// GridImageSize 36 becomes 27.
			if(Singleton<GameBase>.Instance.isIos() && Singleton<GameBase>.Instance.getIOSDEVICE() == GameBase.IOS_DEVICE.iPad){
				gridrate = 0.75f;
			}
			isRateChange = true;

			gridHitRect *= gridrate;
			LightLineWidth *= gridrate;
			DarkLineWidth *= gridrate;
			GridImageSize *= gridrate;
		}

		// Destroys the previous board's objects and clears the traced points before the arrays are
		// replaced.
		if (grids != null)
			for (int i = 0; i < grids.Length+1; i++) {
				if (gObj != null)
					Destroy (gObj [i]);
				if (gRectT != null)
					Destroy (gRectT [i]);
			}
		if (Routing != null)
			for (int i = 0; i < Routing.Length; i++) {
				if (DarkLines != null)
					Destroy (DarkLines [i]);
				if (LightLines != null)
					Destroy (LightLines [i]);
				if (actionRoots != null)
					actionRoots [i] = 0;
			}

		grids = null;
		Routing = null;

		// The stage config fields Root and Grids are JSON arrays; any entry that fails int parsing
		// stays 0.
		StageConfig config = DataManager.StageDB.GetConfig (Singleton<DataManager>.Instance.USER_SELECTED_STAGE.ToString ());

		IList root = (IList)Json.Deserialize(config.Root);
		IList gridsIndex = (IList)Json.Deserialize(config.Grids);

		Routing = new int[root.Count];
		grids = new int[gridsIndex.Count];

		int index = 0;
		foreach(object o in root)
		{
			int iData = 0;
			if (int.TryParse(o.ToString(), out iData)) {
				Routing[index] = iData;
			}
			index++;
		}
		index = 0;
		foreach(object o in gridsIndex)
		{
			int iData = 0;
			if (int.TryParse(o.ToString(), out iData)) {
				grids[index] = iData;
			}
			index++;
		}

		// One extra slot, because object numbers start at 1.
		gObj = new GameObject[grids.Length+1];
		gRectT = new RectTransform[grids.Length+1];
		DarkLines = new GameObject[Routing.Length];
		LightLines = new GameObject[Routing.Length];
		actionRoots = new int[Routing.Length];

		gridIndex = 0;
		objIndex = 1;
		isDrag = false;
		hitGridObj = 0;
		overGrid = 0;
		actionCount = 0;
		isDeleteLightLine = false;
		isEffectMake = false;
		ptEfDelTime = 0f;
		isClear = false;
		// Scans the lattice with i as column and ij as row, numbering cells from 1 in that order.
		// Each listed cell becomes the next object number, so Routing must follow this scan order.
		for(int i=0; i<Grids; i++)
			for(int ij=0; ij<Grids;ij++){

				gridIndex++;
				if(checkGridIndex(gridIndex)){
					gObj[objIndex] = Instantiate (GridObj);
					gRectT[objIndex] = gObj[objIndex].GetComponentInChildren<RectTransform>();
					gRectT[objIndex].transform.SetParent(GridRoot[2].transform);

					// These offsets center the lattice. GridSize*GridSize is 256, so i = 0 gives x
					// -256, i = 16 gives 0 and i = 32 gives 256. The y offset is negated, so ij =
					// 0 sits at the top.
					float gapY = (GridSize*ij) - (GridSize*GridSize);
					float gapX = (GridSize*i) - (GridSize*GridSize);

					gRectT[objIndex].anchorMax = new Vector2 (anchorXdefault, anchorYdefault);
					gRectT[objIndex].anchorMin = new Vector2 (anchorXdefault, anchorYdefault);

					gRectT[objIndex].sizeDelta = new Vector2(GridImageSize,GridImageSize);
					gRectT[objIndex].anchoredPosition3D = new Vector3(gapX*gridrate, (-gapY)*gridrate, 0f);
					gRectT[objIndex].localScale = new Vector3(1f, 1f, 1f);
					gObj [objIndex].name = "0" + gridIndex.ToString () + "_grid_" + i.ToString () + "_" + ij.ToString();
					objIndex += 1;

				}
			}

		// Creates one dark line per route segment, placed at route point i and stretched toward
		// point i+1. The last route entry starts no line, so the last slot of DarkLines stays
		// empty.
		for (int i=0; i<Routing.Length-1; i++) {
			Vector3 gridPosParent = gRectT[Routing[i]].anchoredPosition3D;
			DarkLines [i] = Instantiate (DrakLineObj);
			DarkLines[i].transform.SetParent(GridRoot[0].transform);
			RectTransform lineRectT = DarkLines[i].GetComponentInChildren<RectTransform>();
			lineRectT.anchoredPosition3D = new Vector3 (gridPosParent.x, gridPosParent.y, 0f);
			lineRectT.localScale = new Vector3 (1f, 1f, 1f);
			DrawDarkLine (gRectT[Routing[i+1]], lineRectT);
		}
		ptEffectControlInit ();

		sound_Pitch = 1.0f;

		isGameMake = true;
	}

	private void setPtEffectPosition(Vector3 _pos)
	{
		ptEffectPos = _pos;
	}

	private Vector3 getPtEffectPosition()
	{
		return ptEffectPos;
	}

	private void ptEffectControlInit()
	{
		StopCoroutine ("ptEffectControl");
		StartCoroutine ("ptEffectControl");
	}

	/// <summary>
	/// Accumulates frame time and, every efPtWait seconds (0.15), spawns a pointer effect at
	/// ptEffectPos while isEffectMake is set. It runs until stopped by name.
	/// </summary>
	IEnumerator ptEffectControl()
	{
		bool isEffect = true;
		while (isEffect) {
			ptEfDelTime += Time.deltaTime;
			if (ptEfDelTime >= efPtWait) {
				ptEfDelTime = 0f;
				if (isEffectMake) {
					ptEffectCreate (getPtEffectPosition ());
				}
			}
			yield return null;
		}
		ptEffectControlFinalize ();
	}

	private void ptEffectControlFinalize()
	{
		StopCoroutine ("ptEffectControl");
	}

	/// <summary>
	/// Spawns one efTouch under efRoot at the given world position.
	/// </summary>
	private void ptEffectCreate (Vector3 _pos)
	{
		GameObject efPtObj = Instantiate (efTouch);
		efPtObj.transform.SetParent (efRoot.transform);
		efPtObj.transform.localScale = Vector3.one;
		efPtObj.transform.position = _pos;
	}

	/// <summary>
	/// Per-frame input handling with mouse button 0: a press starts or resumes a trace, holding
	/// drags the lit line and connects points, and a release retracts the hanging line.
	/// </summary>
	private void touch()
	{
		if(Singleton<GameBase>.Instance.getIsGamePause ())
			return;
		if (isGameEnd)
			return;
		if (isClear)
			return;
		if (isDeleteLightLine)
			return;

		if (!isDrag) {
			if(Input.GetMouseButtonDown(0)){

				Vector2 touchPos = getLocalPos();
				bool isTrueObj = false;
				// Tests points 1 to objIndex-1 against a square of half-width gridHitRect around
				// the touch; once one point is accepted, the rest are skipped.
				for(int i=1; i<objIndex; i++ ){

					if(isTrueObj)
						continue;

					Vector3 objpos = gRectT[i].anchoredPosition3D;
					if(objpos.x < touchPos.x + gridHitRect && objpos.x > touchPos.x - gridHitRect && objpos.y < touchPos.y + gridHitRect && objpos.y > touchPos.y - gridHitRect){

						//コアのヒット検知
						if(actionCount == 0){
							// With no segments yet, any point can be the start: it becomes
							// actionRoots[0] and gets the first lit line.
							hitGridObj = i;
							actionRoots[actionCount] = hitGridObj;
							gObj[hitGridObj].GetComponentInChildren<Image>().sprite = ActiveGridSprite;
							LightLines[actionCount] = Instantiate (LightLineObj);

							LightLines[actionCount].transform.SetParent(GridRoot[1].transform);
							LightLines[actionCount].name = "Fclick_LLine_" + hitGridObj;
							rectT1 = LightLines[actionCount].GetComponentInChildren<RectTransform>();
							rectT1.anchoredPosition3D = new Vector3(gRectT[hitGridObj].anchoredPosition3D.x,gRectT[hitGridObj].anchoredPosition3D.y,0f);
							rectT1.localScale = new Vector3(1f, 1f, 1f);
							isTrueObj = true;

							isEffectMake = false;
						//ルートインデックスの最後以外をクリックしたときの判定。
						}else if(actionCount < Routing.Length - 1){
							// Once segments exist, a press only resumes from the current endpoint.
							// Its earlier hanging line was removed on release, so a new one is
							// made at index actionCount.
							if(i == hitGridObj){
								hitGridObj = i;
								gObj[hitGridObj].GetComponentInChildren<Image>().sprite = ActiveGridSprite;
								actionRoots[actionCount] = hitGridObj;
								LightLines[actionCount] = Instantiate (LightLineObj);

								LightLines[actionCount].transform.SetParent(GridRoot[1].transform);
								LightLines[actionCount].name = "Cclick_LLine_" + hitGridObj;
								rectT1 = LightLines[actionCount].GetComponentInChildren<RectTransform>();
								rectT1.anchoredPosition3D = new Vector3(gRectT[hitGridObj].anchoredPosition3D.x,gRectT[hitGridObj].anchoredPosition3D.y,0f);
								rectT1.localScale = new Vector3(1f, 1f, 1f);
								isTrueObj = true;
							}
						//ルートインデックスの最後をクリックしたときの判定。
						}else{
						}
					}
				}
				if (isTrueObj) {
					isDrag = true;

					if (efTouchObj) {
					} else {
						Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0003);
						// Starts the pointer effect at the pressed point's world position, with z
						// set to 0.
						Vector3 predictionPos = GameCamera2D.WorldToViewportPoint (gRectT [hitGridObj].transform.position);
						Vector3 ptWorldPos = GameCamera2D.ViewportToWorldPoint (predictionPos);
						isEffectMake = true;
						setPtEffectPosition (new Vector3 (ptWorldPos.x, ptWorldPos.y, 0f));
					}
					// rectT1 now refers to the new lit line; DrawLightLine moves it to the finger
					// and points it back at the grid point.
					DrawLightLine(gRectT[hitGridObj],touchPos);
				}
			}

		} else if(Input.GetMouseButton(0)){

			Vector2 touchPos = getLocalPos();
			isDrag = true;
			DrawLightLine(gRectT[hitGridObj],touchPos);
			Vector3 predictionPos = GameCamera2D.ScreenToWorldPoint(Input.mousePosition);
			isEffectMake = true;
			setPtEffectPosition (new Vector3 (predictionPos.x, predictionPos.y, 0f));
			overGrid = 0;
			// Picks the highest-numbered point inside the hit box other than the endpoint, or 0 if
			// there is none.
			for(int j=1; j<objIndex; j++){

				Vector3 objpos = gRectT[j].anchoredPosition3D;
				if(objpos.x < touchPos.x + gridHitRect && objpos.x > touchPos.x - gridHitRect && objpos.y < touchPos.y + gridHitRect && objpos.y > touchPos.y - gridHitRect && j != hitGridObj){
					overGrid = j;
				}
			}

			if(overGrid != 0){

				bool checkGood = false;
				// The move is allowed only if overGrid and the endpoint are neighbours somewhere
				// in Routing, in either order. For example, with Routing {3,7,5}, from 7 both 3
				// and 5 are accepted, but from 3 only 7 is.
				for(int i = 0; i < Routing.Length; i++){
					if(Routing[i] == overGrid){

						if(i > 0 && Routing[i-1] == hitGridObj){
							Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"!friendA!HG:" + hitGridObj + "OG:" + overGrid + "R-1:" + Routing[i-1]);
							checkGood = true;
						}
						if(i < Routing.Length-1 && Routing[i+1] == hitGridObj){
							Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"!friendB!HG:" + hitGridObj + "OG:" + overGrid + "R+1:" + Routing[i+1]);
							checkGood = true;
						}
					}
					if(checkGood)
						break;
				}

				if(checkGood){

					int checkGridA = hitGridObj;
					int checkGridB = overGrid;
					int[] checking1 = new int[2];
					int[] checking2 = new int[2];
					bool checking = false;

					//すでに制作済みか判定
					if(actionCount > 0)
						for(int i = 0; i < actionRoots.Length; i++){

							//すでに作成済みか判定(ステージ指示通りのルートのみ処理)
							Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"AR_"+i+" : "+ actionRoots[i]);
							// Segment A-B counts as already traced if actionRoots holds B then A,
							// or A then B, side by side. Zero slots never match a real point.
							if(i > 0){
								checking2[0] = actionRoots[i];
								checking2[1] = actionRoots[i-1];
								if(checking2[0] == checkGridA && checking2[1] == checkGridB)
									checking = true;
							}
							if(i < actionRoots.Length-1){
								checking1[0] = actionRoots[i];
								checking1[1] = actionRoots[i+1];
								if(checking1[0] == checkGridA && checking1[1] == checkGridB)
									checking = true;
							}
						}

					if(!checking){
						//ライトライン制作
						actionCount ++;
						// Routing.Length points make Routing.Length-1 segments. With 5 points,
						// connections 1 to 3 continue the trace and the 4th clears the stage.
						if(actionCount < Routing.Length-1){
							
							//サウンド処理
							sound_Pitch += sound_Pitch_Rate;
							Singleton<SoundManager>.Instance.PlaySE_PitchShifter(SoundManager.SOUND_ID.SE_0003,sound_Pitch);

							gObj[hitGridObj].GetComponentInChildren<Image>().sprite = BaseGridSprite;
							gObj[overGrid].GetComponentInChildren<Image>().sprite = ActiveGridSprite;
							// Fixes the current line by moving it onto overGrid and pointing it
							// back at the endpoint. A new lit line then starts at overGrid, and
							// overGrid becomes the endpoint.
							DrawLightLine(gRectT[hitGridObj],new Vector2(gRectT[overGrid].anchoredPosition3D.x,gRectT[overGrid].anchoredPosition3D.y));
							actionRoots[actionCount] = overGrid;
							LightLines[actionCount] = Instantiate (LightLineObj);
							LightLines[actionCount].transform.SetParent(GridRoot[1].transform);
							LightLines[actionCount].name = "drag-LLine_" + overGrid;
							rectT1 = LightLines[actionCount].GetComponentInChildren<RectTransform>();
							rectT1.anchoredPosition3D = new Vector3(gRectT[overGrid].anchoredPosition3D.x,gRectT[overGrid].anchoredPosition3D.y,0f);
							rectT1.localScale = new Vector3(1f, 1f, 1f);
							hitGridObj = overGrid;
						}
						else{
							//サウンド処理
							sound_Pitch += sound_Pitch_Rate;
							Singleton<SoundManager>.Instance.PlaySE_PitchShifter(SoundManager.SOUND_ID.SE_0003,sound_Pitch);

							Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"GameClear");
							// Final segment: locks input, draws the last line to overGrid and
							// starts the delayed clear; no new lit line is made.
							GameEndSettings();
							gObj[hitGridObj].GetComponentInChildren<Image>().sprite = BaseGridSprite;
							gObj[overGrid].GetComponentInChildren<Image>().sprite = ActiveGridSprite;
							DrawLightLine(gRectT[hitGridObj],new Vector2(gRectT[overGrid].anchoredPosition3D.x,gRectT[overGrid].anchoredPosition3D.y));
							GameEndWaitInit();
						}
					}
				}
			}
		} else if(Input.GetMouseButtonUp(0)){
			//ドラッグを中断
			isDrag = false;
			// Retracts the hanging line LightLines[actionCount] back into the endpoint; touch
			// stays blocked until that finishes.
			int[] useID = {actionCount,hitGridObj};

			LightLineDeleteActionInit(useID);
			isEffectMake = false;

			// With nothing committed, the start point is released; otherwise the pointer effect
			// moves back to the endpoint.
			if(actionCount <= 0){
				gObj[hitGridObj].GetComponentInChildren<Image>().sprite = BaseGridSprite;
			}else{
				//ポインターエフェクト
				Vector3 predictionPos = GameCamera2D.WorldToViewportPoint (gRectT [hitGridObj].transform.position);
				Vector3 ptWorldPos = GameCamera2D.ViewportToWorldPoint (predictionPos);
				isEffectMake = true;
				setPtEffectPosition (new Vector3 (ptWorldPos.x, ptWorldPos.y, 0f));
			}
		}
	}


	/// <summary>
	/// Stops input and the pointer effect before the result wait.
	/// </summary>
	private void GameEndSettings()
	{
		isClear = true;
		isDrag = false;
		isEffectMake = false;
	}

	private void setTouchEfPosition(Vector3 _pos)
	{
		efTouchObj.transform.position = _pos;
	}
	//画面上のタッチ位置を判定
	private Vector2 getLocalPos()
	{
		Vector2 cPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 pPos = Vector2.zero;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(centerRectT, cPos, GameCamera2D, out pPos);
		return pPos;
	}


	//画面上にタッチペンラインを表示
	private void DrawLightLine(RectTransform rectT2, Vector2 _touchPos)
	{
		// Moves rectT1 to _touchPos and stretches it toward rectT2, with width LightLineWidth and
		// height equal to the distance between them.
		rectT1.anchoredPosition3D = new Vector3(_touchPos.x, _touchPos.y, 0f);
		float dx = rectT2.anchoredPosition3D.x - rectT1.anchoredPosition3D.x;
		float dy = rectT2.anchoredPosition3D.y - rectT1.anchoredPosition3D.y;
		float rad = Mathf.Atan2(dy, dx);
		rectT1.sizeDelta = new Vector2(LightLineWidth, Vector3.Distance(rectT1.anchoredPosition3D, rectT2.anchoredPosition3D));
		// Rotating by the angle in degrees minus 90 turns the rect's local up axis toward the
		// target. A target straight to the right gives atan2 of 0, hence -90°, which maps up onto
		// +x.
		rectT1.eulerAngles = new Vector3(0f, 0f, -(90 - rad * (180 / Mathf.PI)));
	}

	//接続したラインのタップ時に表示されるアクション
	private void DrawLightLine2(RectTransform rectT2, GameObject _line)
	{
		RectTransform lineRectT = _line.GetComponentInChildren<RectTransform>();
		// Each call moves the line halfway toward rectT2 and resizes it to the remaining distance,
		// so per-frame calls halve it: 100 units become 50, then 25.
		lineRectT.anchoredPosition3D = new Vector3((rectT2.anchoredPosition3D.x+lineRectT.anchoredPosition3D.x)*0.5f, (rectT2.anchoredPosition3D.y+lineRectT.anchoredPosition3D.y)*0.5f, 0f);
		float dx = rectT2.anchoredPosition3D.x - lineRectT.anchoredPosition3D.x;
		float dy = rectT2.anchoredPosition3D.y - lineRectT.anchoredPosition3D.y;
		float rad = Mathf.Atan2(dy, dx);
		lineRectT.sizeDelta = new Vector2(LightLineWidth, Vector3.Distance(lineRectT.anchoredPosition3D, rectT2.anchoredPosition3D));
		lineRectT.eulerAngles = new Vector3(0f, 0f, -(90 - rad * (180 / Mathf.PI)));
	}

	//ステージ初期配線画像設定
	private void DrawDarkLine(RectTransform rectT2, RectTransform rectTStart)
	{
		// Uses the same direction and length rule as DrawLightLine, but the start rect keeps its
		// position and uses DarkLineWidth.
		float dx = rectT2.anchoredPosition3D.x - rectTStart.anchoredPosition3D.x;
		float dy = rectT2.anchoredPosition3D.y - rectTStart.anchoredPosition3D.y;
		float rad = Mathf.Atan2(dy, dx);
		rectTStart.sizeDelta = new Vector2(DarkLineWidth, Vector3.Distance(rectTStart.anchoredPosition3D, rectT2.anchoredPosition3D));
		rectTStart.eulerAngles = new Vector3(0f, 0f, -(90 - rad * (180 / Mathf.PI)));
	}

	//ギブアップ
	public void GiveUp()
	{
		// Allowed only between drags and before the game ends; it counts as a failure.
		if (isGameEnd)
			return;
		if (isClear)
			return;
		if (isDrag)
			return;
		GameEndSettings ();
		GameEndWaitInit(false);
	}
	//リセット
	public void Reset()
	{
		if (isGameEnd)
			return;
		if (isClear)
			return;
		if (isDrag)
			return;
		if (isDeleteLightLine)
			return;

			// Undoes every committed segment with Undo(true), which plays no per-step sound and
			// deletes lines at once instead of animating the retraction. Pitch goes back to 1.0
			// first.
			sound_Pitch = 1.0f;
			Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0002);
			int rLoop = actionCount;
			for(int i=rLoop; i>0; i--){
				Undo(true);
			}
	}
	//1つ前へ戻す
	//引数で処理内容を選択。
	public void Undo(bool _isReset = false)
	{
		Singleton<DebugLogManager>.Instance.setdebugText (DebugLogManager.SCREEN_TYPES.INGAME,"Undo");
		if (isGameEnd)
			return;
		if (isClear)
			return;
		if (isDrag)
			return;
		
		//サウンド処理
		if(!_isReset){
			// Plays the sound at the current pitch, then lowers the pitch by one step, clamped to
			// 1.0.
			Singleton<SoundManager>.Instance.PlaySE_PitchShifter(SoundManager.SOUND_ID.SE_0002,sound_Pitch);
			sound_Pitch -= sound_Pitch_Rate;
			if(sound_Pitch <= 1.0f)
				sound_Pitch = 1.0f;
		}

		if (actionCount > 0) {
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"Go Undo!!");
			isDrag = false;
			// LightLines[actionCount-1] runs from actionRoots[actionCount] back to
			// actionRoots[actionCount-1]. It is retracted toward the latter, which becomes the
			// endpoint again.
			int targetId = actionCount-1;
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"actionRoots [targetID]:" + actionRoots [targetId]);
			int[] useID = {targetId,actionRoots[targetId]};
			if(!_isReset){
				LightLineDeleteActionInit (useID);
			}else{
				LightLineDelete (useID);
			}
			gObj [actionRoots [targetId]].GetComponentInChildren<Image> ().sprite = ActiveGridSprite;
			gObj [hitGridObj].GetComponentInChildren<Image> ().sprite = BaseGridSprite;
			hitGridObj = actionRoots [targetId];
			// Clears the undone point's slot so the traced-segment check no longer sees it.
			actionRoots [actionCount] = 0;
			actionCount--;

			// Back at zero segments, the start point is released too, and any point may start the
			// next trace.
			if (actionCount <= 0) {
				gObj [actionRoots [0]].GetComponentInChildren<Image> ().sprite = BaseGridSprite;
				hitGridObj = 0;
				isEffectMake = false;
			}else{
				isEffectMake = true;
				Vector3 predictionPos = GameCamera2D.WorldToViewportPoint (gRectT [hitGridObj].transform.position);
				Vector3 ptWorldPos = GameCamera2D.ViewportToWorldPoint (predictionPos);
				setPtEffectPosition (new Vector3 (ptWorldPos.x, ptWorldPos.y, 0f));
			}
		}
	}

	//ライトライン削除
	private void LightLineDelete(int[] _ids)
	{
		// Destroys the lit line at index _ids[0] if it still exists.
		if(LightLines[_ids[0]]){
			Destroy(LightLines[_ids[0]]);
		}
	}

	//ライトラインの削除に伴うアクション初期化
	private void LightLineDeleteActionInit(int[] _ids)
	{
		// _ids holds {line index, object number to retract toward}. Restarting by name drops any
		// retraction already running.
		isDeleteLightLine = true;
		StopCoroutine ("LightLineDeleteAction");
		StartCoroutine ("LightLineDeleteAction",_ids);
	}

	//ライトライン削除に伴うアクション
	IEnumerator LightLineDeleteAction(int[] _ids)
	{
		bool isAction = true;
		float deltaT = 0f;
		Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.INGAME,"action:" + _ids[0] + "|hitgrid:" + _ids[1] );
		//いつまでも光らせていると次に使う線が光らないことがあったので0.5fSecで削除する。
		Destroy(LightLines[_ids[0]], 0.5f);
		while(isAction){
			deltaT += Time.deltaTime;
			if(LightLines[_ids[0]]){
				//線を消していく処理
				DrawLightLine2(gRectT[_ids[1]],LightLines[_ids[0]]);
			}else{
				isAction = false;
			}
			//一応、重めのステージなどで光らない線とかあるのでタイマーを入れておく。
			if(deltaT >= 0.3f){
				isAction = false;
			}
			yield return null;
		}
		LightLineDeleteActionFinalize(_ids);
	}

	private void LightLineDeleteActionFinalize(int[] _ids)
	{
		// Clearing isDeleteLightLine lets touch accept input again.
		LightLineDelete(_ids);
		StopCoroutine ("LightLineDeleteAction");
		isDeleteLightLine = false;
	}

	private void UI_Resize()
	{
		// On iPad, hides the ad image and zeroes anchorMin, position and sizeDelta of BG and
		// Chara, so each rect fills the area from its parent's lower-left corner to its unchanged
		// anchorMax.
		if(Singleton<GameBase>.Instance.getIOSDEVICE() == GameBase.IOS_DEVICE.iPad){
			UIimages [(int)UIimageNames.Ad].GetComponentInChildren<Image> ().enabled = false;

			RectTransform rectTBG = UIimages [(int)UIimageNames.BG].GetComponentInChildren<RectTransform> ();
			rectTBG.anchorMin = new Vector2 (0f, 0f);
			rectTBG.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			rectTBG.sizeDelta = new Vector2 (0f, 0f);

			RectTransform rectTBC = UIimages [(int)UIimageNames.Chara].GetComponentInChildren<RectTransform> ();
			rectTBC.anchorMin = new Vector2 (0f, 0f);
			rectTBC.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			rectTBC.sizeDelta = new Vector2 (0f, 0f);
		}
	}
}
