/*
 * Sends analytics events through the CGoogleAnalytics object and repeats each one in the debug
 * log. TrackingInit turns a TrackingType into view, category, label and action strings. It fills
 * the label from DataManager's launch count or selected stage, then passes the strings to
 * Tracking, which sends nothing while isGA is off.
 */
using UnityEngine;

public class GAManager : Singleton<GAManager> {

	//----------------------------------GA設定

	[SerializeField] private bool isGA;  //GAをオンオフする

	//GA APIのオブジェクト
	public CGoogleAnalytics ga;

    //Tracking送信関数 1---アプリview名 , 2--カテゴリー	3---ラベル  	4--アクション	5--値
	public void Tracking(string _TrackAppview, string _eventCategory, string _eventLabel, string _eventAction, int _value = 0){

		//GAがオフの場合、return
		if (isGA == false) {
			return;
		}

		//GAに送信するデータ
		//用途・アクセス単位： https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters?hl=ja
	    //アプリ名や、アクションカテゴリー・操作して変化するアクションを送る
		//１解析開始-------------------------------------
		ga.analytics.TrackSession (true);
		
		//２アプリview名を送る
		ga.analytics.TrackAppview (_TrackAppview);

		//３アプリ内の操作イベントを、カテゴリー・ラベル・アクション・値 単位で送る
		ga.analytics.TrackEvent (_eventCategory, _eventLabel, _eventAction, _value);	

		//４解析終了-------------------------------------
		ga.analytics.TrackSession (false);



		//指定内容を送信したら、Debugにその情報を表示（確認用）
		Singleton<DebugLogManager>.Instance.setdebugText(
			DebugLogManager.SCREEN_TYPES.NO_STYLE
			, "[Tracking]\n" 
			+ "|_TrackAppview:" + _TrackAppview
			+ "\n|_eventCategory:" + _eventCategory
			+ "\n|_eventLabel:" + _eventLabel
			+ "\n|_eventAction:" + _eventAction
			+ "\n|_value:" + _value.ToString()
			);
	}



	/// <summary>
	/// A new member also needs a case in TrackingInit, or the default case skips sending it.
	/// </summary>
	public enum TrackingType {		//Enum追加
		BOOT ,
		GAME_START_SELECTSTAGE ,
		GAME_START_NEXTSTAGE ,
		GAME_START_RETRY ,
	}


	//GAトラッキング送信準備　引数--> 送信内容
	public void TrackingInit(TrackingType _type) {

		string trackAppview_str = string.Empty;
		string eventCategory_str = string.Empty;
		string eventLabel_str = string.Empty;
		string eventAction_str = string.Empty;

		bool isCheck = true;
		switch (_type)
		{
		case TrackingType.BOOT:		//起動時
			trackAppview_str = "タイトル";
			eventCategory_str = "アプリ起動";
			// Joins text and a number; with PLAY_COUNT 3 the label is "起動回数3".
			eventLabel_str = "起動回数" + Singleton<DataManager>.Instance.PLAY_COUNT.ToString();
			eventAction_str = "起動";

			break;
		case TrackingType.GAME_START_SELECTSTAGE:		//ゲーム開始_ステージ選択
			trackAppview_str = "ゲーム";
			eventCategory_str = "ゲーム開始";
			// USER_SELECTED_STAGE must be set before these calls, since the label reads it at call
			// time.
			eventLabel_str = "ステージ" + Singleton<DataManager>.Instance.USER_SELECTED_STAGE.ToString();
			eventAction_str = "選択";
			
			break;
		case TrackingType.GAME_START_NEXTSTAGE:		//ゲーム開始_NEXTステージ
			trackAppview_str = "ゲーム";
			eventCategory_str = "ゲーム開始";
			eventLabel_str = "ステージ" + Singleton<DataManager>.Instance.USER_SELECTED_STAGE.ToString();
			eventAction_str = "次へ";
			
			break;
		case TrackingType.GAME_START_RETRY:		//ゲーム開始_リトライ
			trackAppview_str = "ゲーム";
			eventCategory_str = "ゲーム開始";
			eventLabel_str = "ステージ" + Singleton<DataManager>.Instance.USER_SELECTED_STAGE.ToString();
			eventAction_str = "リトライ";
			
			break;
			
		default:
			// Reached only for values outside the enum, which are then not sent.
			isCheck = false;
			break;
		}
		
		//Tracking送信
		if (isCheck == true) {
			// The value sent is 0 for each of these types.
			Singleton<GAManager>.Instance.Tracking (trackAppview_str,eventCategory_str,eventLabel_str,eventAction_str,0);
		}

	}
}
