/*
 * Represents one stage button: it keeps its stage number and lock state, moves through its
 * RectTransform, picks a locked or unlocked sprite, and draws the stage number with up to three
 * digit images. Clicks are forwarded to SystemInputManager only while SelectManager reports the
 * stage unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectButton : MonoBehaviour {

	public int linkedStage = 0;
	private bool isLocked = false;

  [SerializeField]
  RectTransform RectTrs;


  [SerializeField]
	Sprite LockedSprite;
  [SerializeField]
	Sprite unLockedSprite;
  [SerializeField]
  Sprite unLockedSpriteEn;

  [SerializeField]
  RectTransform NUM_001_RectTrs;
  [SerializeField]
  RectTransform NUM_010_RectTrs;
  [SerializeField]
  RectTransform NUM_100_RectTrs;
  [SerializeField]
  GameObject NUM_001_Obj;
  [SerializeField]
  GameObject NUM_010_Obj;
  [SerializeField]
  GameObject NUM_100_Obj;

	public void setLinkedStage(int _setStage){
		linkedStage = _setStage;
	}

	public void OnClick()
	{
    Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.GAMEBASE,"clicked:" + linkedStage);

		// The lock check goes through SelectManager's array by linkedStage rather than through
		// this object's own field.
		if(!Singleton<SelectManager>.Instance.getIsLocked(linkedStage)){
			Singleton<SystemInputManager>.Instance.SP_SelectButton(linkedStage);
		}
	}

	public void setIsLocked(bool _isLock){
		isLocked = _isLock;
	}

  public bool getIsLocked(){
    return isLocked;
  }

  public void setRectTrsPosition(Vector3 _pos){
    RectTrs.anchoredPosition3D = _pos;
  }

  public Vector3 getRectTrsPosition(){
    return RectTrs.anchoredPosition3D;
  }

  public Sprite getSprite(bool _isLock){
    if(_isLock){
      return LockedSprite;
    } else {
      // Unlocked buttons use unLockedSprite when OS_LANGUAGE is JP and unLockedSpriteEn otherwise.
      if(Singleton<DataManager>.Instance.OS_LANGUAGE == DataManager.OS_LANGUAGE_TYPES.JP){
        return unLockedSprite;
      } else {
        return unLockedSpriteEn;
      }
    }
  }

  //数字が表示される計算
  public void numbersIsActive(){

    NUM_001_Obj.SetActive(false);
    NUM_010_Obj.SetActive(false);
    NUM_100_Obj.SetActive(false);
    // Locked buttons and stage 0 keep all digits hidden.
    if(!getIsLocked() && linkedStage > 0){
      string _str = linkedStage.ToString();
      int _digits = _str.Length;
      int[] _numberInts = new int[3];
      // Digits are read left to right from the decimal string, so the last filled slot holds the
      // ones digit: stage 23 gives [2, 3, 0] with _digits 2.
      for (int i = 0; i < _digits; i++) {
        _numberInts[i] = int.Parse(_str.Substring(i,1));
      }
      NUM_001_Obj.SetActive(true);
      NUM_001_RectTrs.anchoredPosition3D = new Vector3(0,0,0);
      NUM_001_Obj.GetComponentInChildren<Image>().sprite = Singleton<SelectManager>.Instance.getNumberSprite(_numberInts[_digits-1]);
      if(linkedStage >= 10 && linkedStage < 100){
        NUM_010_Obj.SetActive(true);
        // Two-digit stages are spread slightly wider from 20 on: ones at 8 and tens at -10, versus
        // 7 and -9 for stages 10 to 19.
        if(linkedStage >= 20){
          NUM_001_RectTrs.anchoredPosition3D = new Vector3(8,0,0);
          NUM_010_RectTrs.anchoredPosition3D = new Vector3(-10,0,0);
        } else {
          NUM_001_RectTrs.anchoredPosition3D = new Vector3(7,0,0);
          NUM_010_RectTrs.anchoredPosition3D = new Vector3(-9,0,0);
        }
        NUM_010_Obj.GetComponentInChildren<Image>().sprite = Singleton<SelectManager>.Instance.getNumberSprite(_numberInts[_digits-2]);
      }
      if(linkedStage >= 100 && linkedStage < 1000){
        NUM_010_Obj.SetActive(true);
        NUM_100_Obj.SetActive(true);
        // Three-digit stages place hundreds, tens and ones at -20, -2 and 16.
        NUM_001_RectTrs.anchoredPosition3D = new Vector3(16,0,0);
        NUM_010_RectTrs.anchoredPosition3D = new Vector3(-2,0,0);
        NUM_100_RectTrs.anchoredPosition3D = new Vector3(-20,0,0);
        NUM_010_Obj.GetComponentInChildren<Image>().sprite = Singleton<SelectManager>.Instance.getNumberSprite(_numberInts[_digits-2]);
        NUM_100_Obj.GetComponentInChildren<Image>().sprite = Singleton<SelectManager>.Instance.getNumberSprite(_numberInts[_digits-3]);
      }
    }
  }


}
