/*
 * Builds and runs the paged stage-select screen. setStageSelectButton starts btMake, which creates
 * one button per stage over several frames in a 4 by 5 grid per page. Buttons and their rest
 * positions are stored by stage number, with slot 0 unused. pagerMoveInit slides all buttons one
 * page sideways, and InitFinish shows the screen and snaps the buttons back to page 1.
 * StageUnlock, called from the result screen, raises the highest reached stage after a clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SelectManager : Singleton<SelectManager> {

	private const float WAIT_TIME = 0.5f;

  [SerializeField]
  private LocalizeImage localize;

	bool isWait = false;
	float waittimer = 0f;

	bool isBTMakeEnd = false;

  [SerializeField]
	GameObject RootObj = null;
	[SerializeField]
	GameObject stageSelectButtonCanvas;
	GameObject buttonsCanvas;
	GameObject[] buttonsObjs = null;
	[SerializeField]
	GameObject canvasTrans;
	float defaultPosX = -124f;
  float btSize = 84f;
  float btHeight = 72f;

  [SerializeField]
  Vector3[] CanvasDefaultPositions;
  [SerializeField]
  StageSelectButton[] ssb;

  //ページャー
  [SerializeField]
  GameObject PagerNext;
  [SerializeField]
  GameObject PagerBack;
  [SerializeField]
  GameObject TitleBack;
  int PagerPage;
  int PagerPageMin;
  int PagerPageLimit;
  /// <summary>
  /// Gap between pages. One page width is pageDistance + 4 * btSize = 200 + 336 = 536.
  /// </summary>
  float pageDistance = 200f;
  float defaultPosY;
  bool isPagerMove = false;

  [SerializeField]
  UnityEngine.Sprite[] numberSprites;

  void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
      //ポーズに入るとき
      Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"applicationWillResignActive or onPause : SelectManager");
		} else {
      //ポーズに戻ってくるとき
      Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"applicationDidBecomeActive or onResume : SelectManager");
      localize.ChangeImage();
    }
	}

	public bool getIsBTMakeEnd(){
		return isBTMakeEnd;
	}

	public void setActive(bool _isEnable){
		RootObj.SetActive(_isEnable);
	}

  //セレクト表示の際に開始ページに戻る
  public void ResetStartPosition(){
    // Needs btMake to have finished, because changeLockedImages reads every ssb slot from 1 to
    // MAX_STAGE.
    PagerPage = PagerPageMin;
    setPagerIcons();
    changeLockedImages();
  }

  public bool getIsLocked(int _stage){
    return ssb[_stage].getIsLocked();
  }

  public void StageUnlock(DataManager.RESULT_TYPES _result){
    if(_result == DataManager.RESULT_TYPES.RESULT_TYPE_GAMECLEAR){
      int _selectStage = Singleton<DataManager>.Instance.USER_SELECTED_STAGE;
	    // The next stage is unlocked only if it exists and is not below the reached maximum.
	    // Example: MAX_STAGE 30 and USER_MAX_STAGE 4. Clearing stage 3 sets it to 4 and unlocks
	    // ssb[4]; clearing stage 2 changes nothing because 3 is below 4.
	    if(_selectStage + 1 <= Singleton<DataManager>.Instance.MAX_STAGE && _selectStage + 1 >= Singleton<DataManager>.Instance.USER_MAX_STAGE){
		    //訪問したことのないステージ
				Singleton<DataManager>.Instance.setUSER_MAX_STAGE(_selectStage + 1);
				ssb[Singleton<DataManager>.Instance.USER_MAX_STAGE].setIsLocked(false);
			} else {
				//すでに訪問したステージ
			}
		}
  }

  public void setStageSelectButton(){
    // Stopping by name first means a second call restarts the build instead of running two builds
    // at once.
    StopCoroutine("btMake");
    StartCoroutine("btMake");
  }

  IEnumerator btMake(){
    bool isMake = true;
    int maxStage = Singleton<DataManager>.Instance.MAX_STAGE;
    int count = 0;
    int page = 0;
    PagerPageMin = 1;
    PagerPage = PagerPageMin;

    int x = 0;
    int y = 0;
    int xLimit = 3;
    int yLimit = 4;

    // The arrays have MAX_STAGE + 1 slots so that stage n lives at index n; index 0 stays empty.
    buttonsObjs = new GameObject[maxStage+1];
    CanvasDefaultPositions = new Vector3[maxStage+1];
    ssb = new StageSelectButton[maxStage + 1];

    // Places the back button one row below the fifth grid row, at y = -(72 * 5 - 10) = -350.
    TitleBack.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,-(btHeight * (yLimit+1) - 10f),0);

    //キャンバスをしかるべきPRefから生成し、親となるキャンバス下に配置	
    buttonsCanvas = Instantiate(stageSelectButtonCanvas);
    buttonsCanvas.transform.parent = canvasTrans.transform;

		SSBCanvas ssbCanvas = buttonsCanvas.GetComponent<SSBCanvas>();
    ssbCanvas.setRenderCamera();

    GameObject btobj = buttonsCanvas.GetComponent<SSBCanvas>().getBTObj();


    while (isMake) {
      count++;
      // Example with MAX_STAGE 30: the 20th button fills page 0 and adds one page. The last ten
      // leave x = 2 and y = 2, so the partial page makes PagerPageLimit 2.
      if (count > maxStage) {
        isMake = false;
        // A last page that is only partly filled is a page too.
        if (x > 0 || y > 0) {
          PagerPageLimit++;
        }
      } else {
				buttonsObjs[count] = Instantiate(btobj);

				buttonsObjs[count].transform.SetParent(ssbCanvas.getBaseCanvasObj().transform);

				ssb[count] = buttonsObjs[count].GetComponent<StageSelectButton>();
				if (ssb[count] != null) {

					bool isLocked = true;
					if(count <= Singleton<DataManager>.Instance.USER_MAX_STAGE){
						isLocked = false;
            }
					// Stage 1 is always unlocked; later stages are unlocked up to USER_MAX_STAGE.
					if(count <= 1){
						ssb[count].setIsLocked(false);
					} else {
						ssb[count].setIsLocked(isLocked);
					}

          // Column, row and page offsets are added together. Stage 6 sits at x = 1, y = 1 on page
          // 0, giving x = -124 + 84 = -40 and y = defaultPosY - 72. Stage 21 starts page 1 at x =
          // -124 + 536 = 412.
          Vector3 pos = new Vector3(defaultPosX + btSize * x + page * (pageDistance + btSize * 4f), defaultPosY - btHeight * y, 0);
          buttonsObjs[count].GetComponent<RectTransform>().anchoredPosition3D = pos;
          Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,count + "|:" + pos);

          ssb[count].setRectTrsPosition(pos);
          CanvasDefaultPositions[count] = pos;
          ssb[count].setLinkedStage(count);

					buttonsObjs[count].name = "SP_SelectButton" + count;
				}

        x++;
        // x runs 0 to 3 and y runs 0 to 4, so a page holds 4 * 5 = 20 buttons.
        if (x > xLimit) {
          x = 0;
          y++;
          if (y > yLimit) {
            y = 0;
            page++;

            //ページ送り対応
            PagerPageLimit++;
          }
        }
      }

      yield return null;
    }
    btMakeFinalize();
  }

	void btMakeFinalize(){
		StopCoroutine("btMake");
    setPagerIcons();
		isBTMakeEnd = true;
	}

  //一度解除された後にもう一度戻ってくるとロックが残ってしまう壱乗を回避
  void changeLockedImages(){
		// Besides refreshing the sprite, this puts each button back at its built position, which
		// undoes any page offset left by pagerMove.
		for(int i = 1;i < Singleton<DataManager>.Instance.MAX_STAGE + 1;i++){
      ssb[i].setRectTrsPosition(CanvasDefaultPositions[i]);
			ssb[i].GetComponentInChildren<Image>().sprite = ssb[i].getSprite(ssb[i].getIsLocked());
      ssb[i].numbersIsActive();
      interactableChange(i);
		}
	}

  void interactableChange(int _ID){
    //ステージ画面外の場合はCLICKさせない
    if(ssb[_ID].getRectTrsPosition().x < -(pageDistance+100f)){
      ssb[_ID].GetComponentInChildren<Button>().interactable = false;
    } 
    if(ssb[_ID].getRectTrsPosition().x > pageDistance+100f){
      ssb[_ID].GetComponentInChildren<Button>().interactable = false;
    } 
    if(ssb[_ID].getRectTrsPosition().x <= pageDistance+100f && ssb[_ID].getRectTrsPosition().x >= -(pageDistance+100f)){
      ssb[_ID].GetComponentInChildren<Button>().interactable = true;
    }
  }

  public bool getIsPagerMoving(){
    return isPagerMove;
  }

  //矢印ボタン入力
  public void pagerMoveInit(bool _isNext){
    // Input is ignored while isPagerMove is set, so slides never overlap.
    if(!isPagerMove){
      isPagerMove = true;
      StopCoroutine("pagerMove");
      StartCoroutine("pagerMove",_isNext);
    }
  }

  IEnumerator pagerMove(bool _isNext){
    bool isMove = true;
    float speed = 5f;
    float startTime = Time.time;
    float distCovered = 0f;
    Vector3[] startRectPos = new Vector3[Singleton<DataManager>.Instance.MAX_STAGE + 1];
    Vector3[] endRectPos = new Vector3[Singleton<DataManager>.Instance.MAX_STAGE + 1];
    float addX = 0f;

    if(_isNext){
      // Moving forward shifts every button left by one page width (536) and clamps PagerPage to
      // PagerPageLimit. Moving back shifts right and clamps at PagerPageMin.
      addX = -(pageDistance + btSize * 4f);
      PagerPage++;
      if(PagerPage >= PagerPageLimit){
        PagerPage = PagerPageLimit;
      }
    } else {
      addX = pageDistance + btSize * 4f;
      PagerPage--;
      if(PagerPage <= PagerPageMin){
        PagerPage = PagerPageMin;
      }
    }

    //毎フレームList取得はムダなので、開始終了をセットする
    for(int i = 1;i < Singleton<DataManager>.Instance.MAX_STAGE+1;i++){
      startRectPos[i] = ssb[i].getRectTrsPosition();
      endRectPos[i] = new Vector3(ssb[i].getRectTrsPosition().x + addX , ssb[i].getRectTrsPosition().y, ssb[i].getRectTrsPosition().z);
    }

    while (isMove) {
      // Lerp clamps its factor to 0..1, so with speed 5 the slide reaches its end after 0.2
      // seconds and stays there.
      distCovered = (Time.time - startTime) * speed;
      for(int i = 1;i < Singleton<DataManager>.Instance.MAX_STAGE+1;i++){
        ssb[i].setRectTrsPosition(Vector3.Lerp(startRectPos[i], endRectPos[i], distCovered));
        interactableChange(i);
      }

      //動かしているものが目的地に着いた場合補完を停止
      if(_isNext){
        // Completion is judged from the last stage's button alone. All buttons share the same
        // factor, so they arrive together.
        if(ssb[Singleton<DataManager>.Instance.MAX_STAGE].getRectTrsPosition().x <= endRectPos[Singleton<DataManager>.Instance.MAX_STAGE].x){
          isMove = false;
        }
      } else {
        if(ssb[Singleton<DataManager>.Instance.MAX_STAGE].getRectTrsPosition().x >= endRectPos[Singleton<DataManager>.Instance.MAX_STAGE].x){
          isMove = false;
        }
      }
      yield return null;
    }
    pagerMoveFinalize();
  }

  void pagerMoveFinalize(){
    StopCoroutine("pagerMove");
    setPagerIcons();
    isPagerMove = false;
  }

  private void setPagerIcons(){
    // Back is hidden on page 1 and Next on the last page. With PagerPageLimit 2, page 1 shows only
    // Next and page 2 shows only Back.
    if(PagerPage <= 1){
      PagerBack.SetActive(false);
    } else if (PagerPage > 1 && PagerPage <= PagerPageLimit){
      PagerBack.SetActive(true);
    }

    if(PagerPage >= PagerPageLimit){
      PagerNext.SetActive(false);
    } else if(PagerPage >= 1 && PagerPage < PagerPageLimit){
      PagerNext.SetActive(true);
    }
    Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"PAGE:" + PagerPage + "/" + PagerPageLimit);
  }










  public void Init(){
		StopCoroutine("InWait");
    InitFinish();
	}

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

  //初期化完了
	void InitFinish(){
		StopCoroutine("InWait");
		Singleton<SystemInputManager>.Instance.setSystemButtonIsActive(true);
		//一度各所のオブジェを非アクティブに
		Singleton<GameBase>.Instance.AllRootDisable();
		//fider出し
		Singleton<FaderManager>.Instance.FaderFadeInInit();
		setActive(true);
    localize.ChangeImage();
    ResetStartPosition();
	}



  /// <summary>
  /// _stage is stored as the selected stage before GameBase builds the in-game screen, so later
  /// Retry and NextStage calls start from it.
  /// </summary>
  public void BT_StageSelects(int _stage){

    //fider出し
    Singleton<FaderManager>.Instance.FaderFadeOutInit();
		Singleton<SystemInputManager>.Instance.setSystemButtonIsActive(false);
    Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"stage : "+ _stage);
    Singleton<DataManager>.Instance.setUSER_SELECTED_STAGE(_stage);
    Singleton<GameBase>.Instance.InGameRootInit(_stage);
    Singleton<GAManager>.Instance.TrackingInit(GAManager.TrackingType.GAME_START_SELECTSTAGE);
	}

  public void BackToTitle(){
    Singleton<FaderManager>.Instance.FaderFadeOutInit();
    Singleton<GameBase>.Instance.TitleRootInit();
  }

  /// <summary>
  /// The digit value is the array index, so numberSprites must list the sprites for 0 to 9 in
  /// order.
  /// </summary>
  public UnityEngine.Sprite getNumberSprite(int _num){
    return numberSprites[_num];
  }

}
