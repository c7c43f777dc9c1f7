/*
 * Loads and holds the game's shared settings, localized messages and stage data, and keeps player
 * progress in PlayerPrefs. DataLoad runs the steps in a fixed order. First the language is taken
 * from the system language. Counters and limits then come from the bundled DataBase text on the
 * first launch, or from PlayerPrefs on later ones. Last, the message text of that language and the
 * stage config are read. ReadMessage finds a message line by enum position and reloads the
 * messages when the system language has changed. Each set method updates its property and saves it
 * to PlayerPrefs at once, while plain property setters only change memory. An answer-input flag
 * and an appending text log written through a StreamWriter are kept here too.
 */
using UnityEngine;
using System.Text;
using System.IO;

public class DataManager : Singleton<DataManager> {

	//データベース
	internal static TextAsset messageDB;						//メッセージデータベースのロード
	/// <summary>
	/// Holds one entry per line of the message text; ReadMessage indexes it by the MESSAGE_IDS
	/// ordinal, so the line order of each language file must match the enum order.
	/// </summary>
	internal static string[]  messageDBList;						//メッセージデータベースの内容格納用
	
	//ステージデータベース
	public static readonly StageDatabase StageDB = new StageDatabase();


	/// <summary>
	/// Set by setLanguage; every system language other than Japanese maps to EN.
	/// </summary>
	public OS_LANGUAGE_TYPES OS_LANGUAGE;	//システムの利用言語

	public enum OS_LANGUAGE_TYPES {		//OSの言語を判別する
		JP,	//日本語
		EN,	//英語
	}
	
	//実装MESSAGE一覧：■注意！「XXXX」は改行文字です。
	public enum MESSAGE_IDS {
		/// <summary>
		/// Each member's position is the line index read from the message text, so members must
		/// keep the same order as the lines of both language files.
		/// </summary>
		MSG_APPTITLE,				//アプリタイトル
		MSG_SHARE_TWITTER,			//Twitter投稿文
		MSG_SHARE_LINE,				//ラインシェア文
		MSG_SHARE_FACEBOOK,			//Facebook投稿文
		MSG_OK,						//OK
		MSG_NO,						//いいえ
		MSG_REVIEW_TITLE,			//レビュー促進告知タイトル
		MSG_REVIEW_TEXT,			//レビュー促進告知文章
		MSG_REVIEW_OK,				//レビュー促進OK
		MSG_REVIEW_NO,				//レビュー促進NO
		MSG_RANKING_CONFIRM_TITLE,	//ランキングリーク防止警告確認のタイトル
		MSG_RANKING_CONFIRM_TEXT,	//ランキングリーク防止警告確認のテキスト
		MSG_RANKING_CONFIRM_OK,		//ランキングリーク防止警告確認OK
		MSG_RANKING_CONFIRM_NO,		//ランキングリーク防止警告確認NO
		MSG_APPQUIT					//アプリ終了
	}
	
	public enum RESULT_TYPES {		//リザルト種別
		RESULT_TYPE_GAMECLEAR,		//ゲームクリア
		RESULT_TYPE_GAMEFAILD		//ゲームオーバー
	}


	private void Awake() {


	}

	//データ読み込み
	public void DataLoad() {
		// setLanguage must run before LoadMessageData, which chooses message_JP or message_EN from
		// OS_LANGUAGE.
		setLanguage();
		LoadFirstdata();	
		LoadMessageData();
		LoadStageData();
		
	}

	//システム言語確認_セット
	private void setLanguage() {

		//ゲーム開始時のOSの言語判断
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			OS_LANGUAGE = OS_LANGUAGE_TYPES.JP;	//日本語
		}else{
			OS_LANGUAGE = OS_LANGUAGE_TYPES.EN;	//英語
		}

	}

	//リソースから全部のメッセージを取得する
	private void LoadMessageData() {
		//ゲーム開始時のOSの言語判断
		if (OS_LANGUAGE == OS_LANGUAGE_TYPES.JP) {
			// A missing asset gives null here, and reading its text below then throws.
			messageDB=Resources.Load("text/message_JP", typeof(TextAsset)) as TextAsset;
		}else{
			messageDB=Resources.Load("text/message_EN", typeof(TextAsset)) as TextAsset;
		}

		// Splits on '\n' only; a newline at the end of the text adds one empty last entry.
		messageDBList=messageDB.text.Split ('\n');
	}

	// アプリの動作の中断/再開
	void OnApplicationPause(bool pauseStatus)
	{
		
		// Unity passes true when the app goes to the background and false when it returns.
		if ( pauseStatus )
		{
			//アプリが終了（バックグラウンドへ移動）する時に呼ばれる処理
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.NO_STYLE, "applicationWillResignActive or onPause : DataManager" );
		}
		else
		{
			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.NO_STYLE, "applicationDidBecomeActive or onResume : DataManager" );
			// A language change while paused takes effect here: the language is set again and the
			// messages of that language are reloaded.
			setLanguage();
			LoadMessageData();
		}
	}





	//指定 idsを,で分解し　返す
	public string ReadMessage(MESSAGE_IDS _ids) {

		//システムさんの言語を判断
		OS_LANGUAGE_TYPES tempLanguage;
		// The language is checked again on every read, in case it changed without a resume.
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			tempLanguage = OS_LANGUAGE_TYPES.JP;	//日本語
		}else{
			tempLanguage = OS_LANGUAGE_TYPES.EN;	//英語
		}


		//前のシステムさんの言語とは違うかったら取得しなおす
		if (tempLanguage != OS_LANGUAGE) {
			setLanguage();
			LoadMessageData();
		}
		
		//メッセージ取得
		string[] tempWord;
		// Takes the line at the enum's ordinal and returns its second comma field, with each XXXX
		// turned into a line break. For example, with _ids MSG_OK (ordinal 4, so the fifth line)
		// and that line reading "MSG_OK,OK", the result is "OK". Text after a second comma is not
		// returned, and a line with no comma or an ordinal past the last line throws.
		tempWord=messageDBList[(int)_ids].Split(',');
		tempWord [1] = tempWord [1].Replace ("XXXX", "\n");

		
		return tempWord [1];

	}


	//回答入力モードのセット
	bool isAnsInput=false;
	/// <summary>
	/// Only stores the flag in memory; getIsAnsInput returns it and nothing here saves it.
	/// </summary>
	public void AnsInputModeInit(bool _isAnsInputMode) {
		isAnsInput = _isAnsInputMode;

	}
	//正解モードのゲッター
	public bool getIsAnsInput() {
		return isAnsInput;

	}


	//エレベーター配置のログを解析するためのファイルを生成
	StreamWriter sw;
	public void ansLogInit() {
		
		string appPath = Application.dataPath + "/GameBase/Resources/text/AnsLog.txt";
		// Opens the log in append mode under Application.dataPath, so entries build up across
		// runs; the writer stays open until ansLogFinish.
		sw = new StreamWriter(appPath, true);

	}
	
	//ログへ書き込み
	public void setAndLog(string _str) {
		
		// Lines are dropped until ansLogInit has created the writer.
		if (sw != null) {
			sw.WriteLine (_str);	
		}

	}

	//ログへ書き込み終了
	public void ansLogFinish() {

		//ファイルに書いていた内容を、すべて書き込む
		if (sw != null) {
			// Lines still buffered in the writer reach the file only here or when its buffer
			// fills, so ansLogFinish must be called to keep the last entries.
			sw.Flush();
			// ファイルを閉じる
			sw.Close();
		}

	}



	//ファイルから、データを習得する処理
	void LoadFirstdata() {

		string tempDebugText = string.Empty;

		//ゲーム開始回数を取得（初回の場合はPlayerPrefに保存している以外のデータはMasterDBからもってくるため）
		PLAY_COUNT = PlayerPrefs.GetInt ("PLAY_COUNT" ,0);

		//ゲームを初めてアプリをインストールしたユーザーの時
		if (PLAY_COUNT <= 0) {

			//DBを読み込む
			TextAsset csv = Resources.Load ("text/DataBase", typeof(TextAsset)) as TextAsset;

			// Each line is read as key,value: unknown keys are ignored, and a matched key whose
			// value int.Parse cannot read throws.
			string[] tempDB = csv.text.Split('\n');		
			
			for (int i = 0; i < tempDB.Length; i++) {
				string[] tempValue = tempDB [i].Split (',');

				if (tempValue[0] == "USER_MAX_STAGE") {	
					//USER最高クリアステージ数（スタートは０）
					USER_MAX_STAGE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("USER_MAX_STAGE", USER_MAX_STAGE);

				}else if (tempValue[0] == "FIRST_STAGE") {	
					//スタートステージ
					FIRST_STAGE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("FIRST_STAGE", FIRST_STAGE);
					
				}else if (tempValue[0] == "MAX_STAGE") {	
					//MAXステージ
					MAX_STAGE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("MAX_STAGE", MAX_STAGE);
					
				}else if (tempValue[0] == "IS_TUTORIAL") {	
					//チュートリアル判定
					IS_TUTORIAL = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("IS_TUTORIAL", IS_TUTORIAL);
					
				}else if (tempValue[0] == "MAX_SCORE") {	
					//MAXスコア
					MAX_SCORE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("MAX_SCORE", MAX_SCORE);	
					
				}else if (tempValue[0] == "MIN_SCORE") {	
					//MINスコア
					MIN_SCORE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("MIN_SCORE", MIN_SCORE);	
					
				}else if (tempValue[0] == "USER_HI_SCORE") {	
					//USER HIスコア
					USER_HI_SCORE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("USER_HI_SCORE", USER_HI_SCORE);	
					
				}


				//ランキング転送許可
				IS_RANKING_CONFIRM = 0;
				// These counters never come from the DataBase text: each pass sets them to 0 and
				// stores that.
				PlayerPrefs.SetInt ("IS_RANKING_CONFIRM", IS_RANKING_CONFIRM);

				//レビュー促進告知の回数
				USER_REVIEW_COUNT = 0;
				PlayerPrefs.SetInt ("USER_REVIEW_COUNT", USER_REVIEW_COUNT);			

				//レビュー促進告知を今後もしないフラグ
				IS_REVIEW_NOTHUNKS = 0;
				PlayerPrefs.SetInt ("IS_REVIEW_NOTHUNKS", IS_REVIEW_NOTHUNKS);	

				//インタースティシャル起動回数
				BOOT_INTERSTITIAL_COUNT = 0;
				PlayerPrefs.SetInt ("BOOT_INTERSTITIAL_COUNT", BOOT_INTERSTITIAL_COUNT);
			}

			//初回はサウンドオン固定（サンプル）
			IS_SOUND_ON = 1;
			PlayerPrefs.SetInt("IS_SOUND_ON", IS_SOUND_ON);

			//広告デバックの初期化
			AD_IS_DEBUG =  1;
			//日本語
			AD_ICON_JP = "I";
			AD_BANNER_JP = "I";
			AD_INTERSTITIAL_JP = "I";
			//英語
			AD_ICON_EN = "I";
			AD_BANNER_EN = "I";
			AD_INTERSTITIAL_EN = "I";
			

			//フルスクリーンレクタングル
			AD_RECTANGLE =100;

			//タワー脇のスペース
			AD_WALL =0;

			//終了時の広告固定の時間
			AD_STATE_FINISH = 0;

			Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, tempDebugText );		


		}else{ //２回目以降は、前回終了時に更新した情報などは、PlayerPref経由で参照

			//PlayerPrefにあるのは、保存が必要版に変動する情報のみ　他のものはFirstMasterDBより取得



			//ユーザーステージ最高クリアステージ番号（ここから始める）
			USER_MAX_STAGE = PlayerPrefs.GetInt ("USER_MAX_STAGE");

			//スタートステージ
			FIRST_STAGE = PlayerPrefs.GetInt ("FIRST_STAGE");


			//MAXステージ
			MAX_STAGE = PlayerPrefs.GetInt ("MAX_STAGE");

			//チュートリアル判定
			IS_TUTORIAL = PlayerPrefs.GetInt ("IS_TUTORIAL");

			//MAXスコア
			MAX_SCORE = PlayerPrefs.GetInt ("MAX_SCORE");

			//MINスコア
			MIN_SCORE = PlayerPrefs.GetInt ("MIN_SCORE");

			//USER HIスコア
			USER_HI_SCORE = PlayerPrefs.GetInt ("USER_HI_SCORE");

			//サウンド
			IS_SOUND_ON = PlayerPrefs.GetInt("IS_SOUND_ON");
	
			//ランキング転送許可
			IS_RANKING_CONFIRM = PlayerPrefs.GetInt ("IS_RANKING_CONFIRM");

			//レビュー促進告知の回数
			USER_REVIEW_COUNT = PlayerPrefs.GetInt ("USER_REVIEW_COUNT");
			
			//レビュー促進告知を今後もしないフラグ
			IS_REVIEW_NOTHUNKS = PlayerPrefs.GetInt ("IS_REVIEW_NOTHUNKS");

			//インタースティシャル起動回数
			BOOT_INTERSTITIAL_COUNT = PlayerPrefs.GetInt ("BOOT_INTERSTITIAL_COUNT", 0);	


			//DBを読み込む　以下データは常にDataBaseデータを参照する
			TextAsset csv = Resources.Load ("text/DataBase", typeof(TextAsset)) as TextAsset;

			// On later launches only MAX_STAGE is taken from the bundled text. A changed file
			// therefore changes the stage count on the next launch, while every other value keeps
			// what PlayerPrefs saved.
			string[] tempDB = csv.text.Split('\n');		

			for (int i = 0; i < tempDB.Length; i++) {
				string[] tempValue = tempDB [i].Split (',');

				if (tempValue[0] == "MAX_STAGE") {	
					//MAXステージ
					MAX_STAGE = int.Parse (tempValue [1]);
					PlayerPrefs.SetInt ("MAX_STAGE", MAX_STAGE);
				}
			}


		}

		//アプリ起動回数をプラスする（データ取得後に）
		PLAY_COUNT = PLAY_COUNT +1;
		// PLAY_COUNT is raised only after the branch is chosen, so a stored 0 or missing key
		// selects first-run setup. A first launch stores 1, and the next launch reads 1 and takes
		// the saved-data branch.
		PlayerPrefs.SetInt ("PLAY_COUNT", PLAY_COUNT);
		// Writes every key set above, including the first-run defaults, to disk together.
		PlayerPrefs.Save ();
		
		tempDebugText += "PLAY_COUNT:" +  PLAY_COUNT ;
		Singleton<DebugLogManager>.Instance.setdebugText(DebugLogManager.SCREEN_TYPES.AD_WEBVIEW, tempDebugText );		
	}

	//ステージデータのロード
	private void LoadStageData() {

		//ConfigをStringにして流す
		TextAsset configData = (TextAsset)Resources.Load("text/StageConfig", typeof(TextAsset));
		// A missing StageConfig asset skips stage parsing without an error.
		if (configData != null) {
			// The raw bytes are decoded as UTF-8 here instead of being read through the asset's
			// text.
			string config = new UTF8Encoding().GetString(configData.bytes);
			Debug.Log ("config:"+config);
			StageDB.ParseConfig(config);
		}
	}


	//アプリ起動回数
	public int PLAY_COUNT { get; set;
	}
	
	//SE ON/OFF 1---ON 0---OFF
	public int IS_SOUND_ON { get; set;

	}
	


	//レビュー促進告知の回数
	public int USER_REVIEW_COUNT {  get; set;

	}
	
	/// <summary>
	/// Like each set method below, assigns the property, stores it under the key of the same name
	/// and calls Save, so the value is on disk before the method returns.
	/// </summary>
	public void setUSER_REVIEW_COUNT(int _val){
		USER_REVIEW_COUNT = _val;
		PlayerPrefs.SetInt ("USER_REVIEW_COUNT", USER_REVIEW_COUNT);	
		PlayerPrefs.Save ();
	}
	
	//レビュー促進告知を今後もしないフラグ
	public int IS_REVIEW_NOTHUNKS {  get; set;
	}
	
	public void setIS_REVIEW_NOTHUNKS(int _val){
		IS_REVIEW_NOTHUNKS = _val;
		PlayerPrefs.SetInt ("IS_REVIEW_NOTHUNKS", IS_REVIEW_NOTHUNKS);	
		PlayerPrefs.Save ();
		
	}


	//ユーザーステージ最高クリアステージ番号（どのステージから開始するか）
	public int USER_MAX_STAGE { get; set;
	}

	/// <summary>
	/// LoadFirstdata reads this key back on every later launch.
	/// </summary>
	public void setUSER_MAX_STAGE(int _val) {

		USER_MAX_STAGE = _val;
		PlayerPrefs.SetInt ("USER_MAX_STAGE", USER_MAX_STAGE);		//ユーザーのプレイステージを保存する
		PlayerPrefs.Save ();
	}
	
	//スタートステージ
	public int FIRST_STAGE { get; set;
	}
	
	//MAXステージ
	public int MAX_STAGE { get; set;
		
	}

	//チュートリアル判定
	public int IS_TUTORIAL { get; set;
		
	}
	
	public void setIS_TUTORIAL(int _val){
		IS_TUTORIAL = _val;
		PlayerPrefs.SetInt ("IS_TUTORIAL", IS_TUTORIAL);	
		PlayerPrefs.Save ();
	}
	
	//MAXスコア
	public int MAX_SCORE { get; set;
	}
	
	//MINスコア
	public int MIN_SCORE { get; set;
	}
	
	
	//USER HIスコア
	public int USER_HI_SCORE { get; set;
	}
	
	public void setUSER_HI_SCORE(int _val){
		USER_HI_SCORE = _val;
		PlayerPrefs.SetInt ("USER_HI_SCORE", USER_HI_SCORE);	
		PlayerPrefs.Save ();
		
	}

	//ユーザーが選択したステージ番号
	public int USER_SELECTED_STAGE { get; set;
	}
	
	public void setUSER_SELECTED_STAGE(int _val) {
		
		USER_SELECTED_STAGE = _val;
		PlayerPrefs.SetInt ("USER_SELECTED_STAGE", USER_SELECTED_STAGE);		//ユーザーのプレイステージを保存する
		PlayerPrefs.Save ();
	}
	
	
	//ユーザー現在スコア
	public int USER_NOW_SCORE { get; set;
	}
	


	//ランキングリーク防止警告の確認
	public int IS_RANKING_CONFIRM { get; set;
	}
	
	public void setIS_RANKING_CONFIRM(int _val){
		IS_RANKING_CONFIRM = _val;
		PlayerPrefs.SetInt ("IS_RANKING_CONFIRM", IS_RANKING_CONFIRM);	
		PlayerPrefs.Save ();
		
	}


	//広告のデバッグ表示
	public int AD_IS_DEBUG { get; set;
	}
	
	
	//アイコン 日本Mob
	public string AD_ICON_JP { get; set;
	}
	
	
	//バナー 日本Mob
	public string AD_BANNER_JP { get; set;
	}
	
	 
	//インタースティシャル 日本Mob
	public string AD_INTERSTITIAL_JP { get; set;
	}
	

	//アイコン 英語Mob
	public string AD_ICON_EN { get; set;
	}
	
	//バナー 英語Mob
	public string AD_BANNER_EN { get; set;
	}
	
	//インタースティシャル 英語Mob
	public string AD_INTERSTITIAL_EN { get; set;
	}
	
	
	//フルスクリーンレクタングル
	public int AD_RECTANGLE { get; set;
	}
	
	//タワー脇のスペース
	public int AD_WALL { get; set;
	}
	
	
	//終了時の広告固定の時間
	public int AD_STATE_FINISH { get; set;
	}


	//リザルト状態
	public RESULT_TYPES RESULT_TYPE { get; set;
	}


	//インタースティシャル起動回数
	public int BOOT_INTERSTITIAL_COUNT { get; set;
	}
	
	public void setBOOT_INTERSTITIAL_COUNT(int _val){
		BOOT_INTERSTITIAL_COUNT = _val;
		PlayerPrefs.SetInt ("BOOT_INTERSTITIAL_COUNT", BOOT_INTERSTITIAL_COUNT);	
		PlayerPrefs.Save ();
	}
}
