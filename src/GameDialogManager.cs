/*
 * Shows two dialogs over a shared backdrop, DialogBack: a store rating request and a ranking
 * confirmation, both skipped when GameBase reports the Unity editor. ReviewDialogOpen counts its
 * calls in DataManager and opens the rating dialog on every ReviewDialogCount-th call, until the
 * player has accepted once; accepting opens the store URL chosen by platform. When the rating path
 * ends, whether or not a dialog appeared, it hides the backdrop and asks AdManager for the result
 * ad. Confirming the ranking dialog stores a flag and starts the title ranking through
 * SystemInputManager.
 */
using UnityEngine;



/// <summary>
/// ダイアログ
/// </summary>
public class GameDialogManager : Singleton<GameDialogManager>
{
    [SerializeField]
    private GameObject DialogBack;
    /// <summary>
    /// Calls per dialog; with a value of 3, the dialog shows on every third ReviewDialogOpen call.
    /// </summary>
    [SerializeField]
    private int ReviewDialogCount;
    [SerializeField]
    private string url_Android;
    [SerializeField]
    private string url_iOS;

    /// <summary>
    /// ReviewAction opens the URL this returns, chosen by GameBase.isIos.
    /// </summary>
    public string getURLstr(){
        string _str = string.Empty;
        if (Singleton<GameBase>.Instance.isIos())
        {
            _str = url_iOS;
        }
        else
        {
            _str = url_Android;
        }
        return _str;
    }

    /// <summary>
    /// レビューダイアログを閉じる
    /// </summary>
    public void ReviewDialogClose()
    {
        //ダイアログを閉じる
        Singleton<AdManager>.Instance.AdResultView();
        DialogBack.SetActive(false);
    }

    /// <summary>
    /// レビューダイアログを開く準備
    /// </summary>
    public bool ReviewDialogOpen()
    {
        bool isOpen = false;

        //ダイアログを出来るかチェック
        if(Singleton<GameBase>.Instance.isUnityEditor()){
            return isOpen;
        }
        
        //既に表示済みならreturn()
        if (Singleton<DataManager>.Instance.IS_REVIEW_NOTHUNKS >= 1)
        {
            // Reached once ReviewAction has set IS_REVIEW_NOTHUNKS; like the editor return, it
            // leaves the count unchanged and skips ReviewDialogClose.
            return isOpen;
        }

        //回数判定  0スタート
        int _count = Singleton<DataManager>.Instance.USER_REVIEW_COUNT + 1;
        // With ReviewDialogCount 3 and a stored count of 0, successive calls store 1 and then 2;
        // the third call reaches 3, opens the dialog and stores 0.
        if (_count >= ReviewDialogCount)
        {
            _count = 0;

            DialogBack.SetActive(true);
            // Ads are reset while the dialog is up; ReviewDialogClose later calls AdResultView.
            Singleton<AdManager>.Instance.AdReset();

            isOpen = true;
            string _OK = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_REVIEW_OK);
            string _NOT = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_REVIEW_NO);
            string _TITLE = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_REVIEW_TITLE);
            string _TEXT = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_REVIEW_TEXT);
            DialogManager.Instance.SetLabel(_OK, _NOT, "Close");
            DialogManager.Instance.ShowSelectDialog(_TITLE, _TEXT, (bool result) =>
            {
                // Both buttons end in ReviewDialogClose; only OK opens the store and stops future
                // dialogs.
                if (result)
                {
                    ReviewAction();
                }
                else
                {
                }
                ReviewDialogClose();//ダイアログを閉じる
            });
        }
        //recount
        Singleton<DataManager>.Instance.setUSER_REVIEW_COUNT(_count);
        // Without a dialog, this still calls AdResultView, so the result ad appears on either
        // path.
        if (!isOpen)
        {
            ReviewDialogClose();//ダイアログを閉じる
        }
        return isOpen;
    }

    public void ReviewAction()
    {
        //---------------------------------------
        //AppStoreへ
        //---------------------------------------
        Application.OpenURL(getURLstr());
        Singleton<SoundManager>.Instance.PlaySE(SoundManager.SOUND_ID.SE_0001);//SE Player
        Singleton<DataManager>.Instance.setIS_REVIEW_NOTHUNKS(1);
        
        
        //---------------------------------------
    }

    private void CloseRankingConfirmDialog()
    {
        DialogBack.SetActive(false);
    }

    public void OpenRankingConfirmDialog()
    {
        if (Singleton<GameBase>.Instance.isUnityEditor())
        {
            //ランキング初回ダイアログをスキップ
            return;
        }
        DialogBack.SetActive(true);
        string _OK = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_RANKING_CONFIRM_OK);
        string _NOT = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_RANKING_CONFIRM_NO);
        string _TITLE = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_RANKING_CONFIRM_TITLE);
        string _TEXT = Singleton<DataManager>.Instance.ReadMessage(DataManager.MESSAGE_IDS.MSG_RANKING_CONFIRM_TEXT);
        DialogManager.Instance.SetLabel(_OK, _NOT, _OK);
        DialogManager.Instance.ShowSubmitDialog(_TITLE, _TEXT, (bool result) =>
        {
            // The backdrop is hidden before the choice is handled; declining stores nothing.
            CloseRankingConfirmDialog();
            if (result)
            {
                RankingConfirmAction();
            }
            else
            {
            }
        });
    }

    private void RankingConfirmAction()
    {
        // Storing the flag comes before the title ranking starts.
        Singleton<DataManager>.Instance.setIS_RANKING_CONFIRM(1);
        Singleton<SystemInputManager>.Instance.TITLE_RANKING_INIT();
    }
}
