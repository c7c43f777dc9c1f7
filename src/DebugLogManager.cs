/*
 * Collects debug messages into an on-screen console and the Unity log, filtered by category.
 * Callers pass a SCREEN_TYPES category to setdebugText, which drops the message if that category's
 * flag is off. It then appends a numbered line to the console text when IS_DEBUG_MODE is set, and
 * writes to Debug.Log when IS_DEBUG_LOG is set. The Change methods each toggle one category and
 * refresh the button images, whose alpha shows which categories are on.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugLogManager : Singleton<DebugLogManager> {
	//DebugLog画面を表示するオブジェクト
	[SerializeField]private Text debugText01;		//debugテキストをセット

	[SerializeField]private GameObject ConsolObj;	//コンソールオブジェクト

	//debugパネル画面を表示するオブジェクト
	[SerializeField]private  Image PanelObj;		//パネルオブジェクト
	
	//デバック文字に表示する文章のカウンター
	private int debugtextCount = 0; 
	
	
	//デバック画像
	[SerializeField]private Image[] dbButtonImages;		//表示非表示をする項目

	//デバック表示項目
	public bool IS_DEBUG_MODE;			//デバックモード
	public bool IS_NO_STYLE;			//メッセージ
	public bool IS_GAMEBASE;			//ゲームベース
	public bool IS_INGAME;				//インゲーム
	public bool IS_AD;					//アド場合
	
	//Xcode側のデバック文字を表示するか
	public bool  IS_DEBUG_LOG;			//デバックログ

	//Debug画像の表示
	private bool isPanel = true;


	//表示非表示項目ボタンの見た目の操作
	private void setColor() {

		//透明状態にみた目を足す
		if (IS_NO_STYLE == true) {
			// dbButtonImages must hold at least four images in the order NO_STYLE, GAMEBASE,
			// INGAME, AD; only alpha changes, 1 when the category is on and 0 when off.
			dbButtonImages[0].color = new Color (dbButtonImages[0].color.r, dbButtonImages[0].color.g, dbButtonImages[0].color.b , 1);	
		}else{
			dbButtonImages[0].color = new Color (dbButtonImages[0].color.r, dbButtonImages[0].color.g, dbButtonImages[0].color.b , 0);	
		}
		if (IS_GAMEBASE == true) {
			dbButtonImages[1].color = new Color (dbButtonImages[1].color.r, dbButtonImages[1].color.g, dbButtonImages[1].color.b , 1);	
		}else{
			dbButtonImages[1].color = new Color (dbButtonImages[1].color.r, dbButtonImages[1].color.g, dbButtonImages[1].color.b , 0);	
		}
		if (IS_INGAME == true) {
			dbButtonImages[2].color = new Color (dbButtonImages[2].color.r, dbButtonImages[2].color.g, dbButtonImages[2].color.b , 1);	
		}else{
			dbButtonImages[2].color = new Color (dbButtonImages[2].color.r, dbButtonImages[2].color.g, dbButtonImages[2].color.b , 0);	
		}
		if (IS_AD == true) {
			dbButtonImages[3].color = new Color (dbButtonImages[3].color.r, dbButtonImages[3].color.g, dbButtonImages[3].color.b , 1);	
		}else{
			dbButtonImages[3].color = new Color (dbButtonImages[3].color.r, dbButtonImages[3].color.g, dbButtonImages[3].color.b , 0);	
		}
	


	}



	//表示非表示  No Style
	public void ChangeNOS() {
		IS_NO_STYLE = !IS_NO_STYLE;

		setColor ();
	}
	
	//表示非表示  GameBase
	public void ChangeGB() {
		IS_GAMEBASE = !IS_GAMEBASE;

		setColor ();
	}
	
	//表示非表示  インゲーム
	public void ChangeIG() {
		IS_INGAME = !IS_INGAME;
		
		setColor ();
	}

	//表示非表示  広告
	public void ChangeAD() {
		IS_AD = !IS_AD;
		
		setColor ();
	}




    //Debug画面の表示非表示を行う	
	public void Panel() {
		// isPanel starts true, so the first call hides the panel with alpha 0 and the next
		// restores it at 0.7.
		isPanel = !isPanel;


		Color temp = PanelObj.color;

		if (isPanel == true) {
			PanelObj.color = new Color (temp.r, temp.g, temp.b, 0.7f );	
		}else{
			PanelObj.color = new Color (temp.r, temp.g, temp.b , 0 );	
		}

	
	}


	//Debug画面の追記内容をリセットを行う	
	public void LogReset() {
		debugText01.text = ">!!Reset!!";
		// Resetting the counter makes the next shown line number 1 again.
		debugtextCount =0;

	}


	private void Awake () {

		//もしデバックモードだったら表示
		if (IS_DEBUG_MODE == true) {
			// The console is only switched on here, never off; with the flag false it keeps the
			// state it has in the scene.
			ConsolObj.SetActive (true);
		}

		//フラグを確認する
		setColor();

	}
	
	//ログデータ画面を非表示にする
	public void ConsolOff() {
		IS_DEBUG_MODE = false;
		ConsolObj.SetActive (false);

	}


	//Debug画面にメッセージを表示
	public enum SCREEN_TYPES
	{
		NO_STYLE,		//確認用
		GAMEBASE,		//ゲームベース情報
		INGAME,			//インゲーム情報
		AD_WEBVIEW,		//広告情報
	}

	public void setdebugText(SCREEN_TYPES _type , string _str=""){


		//一つでもフラグがOFFだったら、キャンセル
		bool isDebug = true;

		if (_type == SCREEN_TYPES.GAMEBASE) {
			if ( IS_GAMEBASE == false) {
				isDebug = false;
			}
		}else if(_type == SCREEN_TYPES.INGAME) {
			if ( IS_INGAME == false) {
				isDebug = false;
			}
		}else if(_type == SCREEN_TYPES.AD_WEBVIEW) {
			if ( IS_AD == false) {
				isDebug = false;
			}
		}else if(_type == SCREEN_TYPES.NO_STYLE) {
			if ( IS_NO_STYLE == false) {
				isDebug = false;
			}
		}		

		if (isDebug == true) {

			//デバック画面モードがONのときは、オンスクリーンに出力する文字
			if (IS_DEBUG_MODE == true) {
				// Numbering counts only lines shown on screen: with two lines already shown, "abc"
				// is appended as a new line reading " 3>abc".
				debugtextCount += 1;
				debugText01.text += "\n " + debugtextCount + ">" + _str;
			}

			//LogをXcode  Console に吐く
			if (IS_DEBUG_LOG == true) {
				// Does not depend on IS_DEBUG_MODE, so messages can reach the Unity log while the
				// console is hidden.
				Debug.Log ("Log:" + _str);
			}
		}
		
	}




}
