/*
 * Runs a three-level message screen stack of launcher, list and detail, on top of a FelloPush
 * component found at Start. currentIndex is the open level, and viewStates names each level's open
 * and close methods. OpenView and CloseView move through the stack by handing those names to
 * Invoke. The list shows one row per stored message, and each row's button opens that message's
 * detail, which loads the message URL into a web view and marks it read. onUpdateMessages rebuilds
 * the list, and onLaunchFromMessage opens a given message's detail.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class MessageController : MonoBehaviour
{
    /// <summary>
    /// One stack level, given by the names of its open and close methods; the static Index fields
    /// match the order in which the constructor adds the levels.
    /// </summary>
    private class ViewState
    {
        public static int IndexLauncher = 0;
        public static int IndexList     = 1;
        public static int IndexDetail   = 2;

        public string OpenMethod { get; set; }
        public string CloseMethod { get; set; }
        public bool Enabled { get; set; }

        public ViewState(string open, string close, bool enabled)
        {
            OpenMethod = open;
            CloseMethod = close;
            Enabled = enabled;
        }
    }

    [SerializeField]
    public RectTransform MessageListNodePrefab;

    public RectTransform MessageLauncherTransform;
    public RectTransform MessageListTransform;
    public RectTransform MessageDetailTransform;

    public RectTransform MessageListContentTransform;
	private List<ViewState> viewStates = null;
    private FelloPush fello;

    //現在のView栈的depth
    private int currentIndex;
    //dealView负责的message id信息
    private string currentMessageId;
    private static System.Action<string> messageCallback;

    /// <summary>
    /// view的初始化.
    /// </summary>
    public MessageController()
    {
        // Invoke looks these methods up by name, so the strings must match private methods below,
        // and the order of the Adds fixes each level's index.
        List<ViewState> configs = new List<ViewState>();
        configs.Add(new ViewState("OpenLauncher", "CloseLauncher", true));
        configs.Add(new ViewState("OpenList", "CloseList", true));
        configs.Add(new ViewState("OpenDetail", "CloseDetail", true));

        this.viewStates = configs;
    }

    // Use this for initialization
    //FelloPush取得
    private void Start()
    {
        // GameObject.Find returns null when no object has this name, and GetComponent then throws;
        // the list and detail methods all need fello set.
        this.fello = GameObject.Find("FelloPush").GetComponent<FelloPush>();
    }

	// Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// viewのopen・close.
    /// </summary>
    /// <param name="index">Index.</param>
    public void OpenView(int index)
    {
        // Only the list (1) and the detail (2) pass this check; the launcher (0) is reached only
        // through CloseView.
        if (index <= 0 || index >= viewStates.Count)
        {
            throw new System.ArgumentException("view index out of range", "index");
        }

        if (this.currentIndex == 0 && index == 0)
        {
            return;
        }

        if (this.currentIndex == viewStates.Count && index == viewStates.Count)
        {
            return;
        }

        // A view at or below the open one is opened anew: close down to the one below it first.
        while (this.currentIndex >= index)
        {
            this.CloseView();
        }

        // Each step closes one level and opens the next one up. From the launcher, OpenView(2)
        // closes the launcher, opens the list, closes the list, then opens the detail.
        for (int i = this.currentIndex; i < index; ++i)
        {
            ViewState cur  = viewStates[i];
            ViewState next = viewStates[i + 1];

            // With zero delay, Invoke runs the method on a later frame update rather than inside
            // this call.
            this.Invoke(cur.CloseMethod, 0f);
            this.Invoke(next.OpenMethod, 0f);
        }

        this.currentIndex = index;
    }
    /// <summary>
    /// viewListからViewDetailを開く.
    /// </summary>
    /// <param name="messageId">Message identifier.</param>
    public void OpenViewForDetail(string messageId)
    {
        // Stored before OpenView because OpenDetail, run later through Invoke, reads the id from
        // this field.
        this.currentMessageId = messageId;
        this.OpenView(ViewState.IndexDetail);
    }
    /// <summary>
    /// viewを閉じる.
    /// </summary>
    public void CloseView()
    {
        if (this.currentIndex <= 0)
        {
            return;
        }

        ViewState cur  = viewStates[this.currentIndex    ];
        ViewState next = viewStates[this.currentIndex - 1];

        this.Invoke(cur.CloseMethod, 0f);
        this.Invoke(next.OpenMethod, 0f);

        this.currentIndex -= 1;
    }

    private void OpenLauncher()
    {
        MessageLauncherTransform.gameObject.SetActive(true);
    }
        
    private void CloseLauncher()
    {
        MessageLauncherTransform.gameObject.SetActive(false);
    }

    private void OpenList()
    {
        MessageListTransform.gameObject.SetActive(true);

        // Rows come from the locally stored messages right away; fello.UpdateMessages is called
        // afterwards, and onUpdateMessages rebuilds the rows whenever it is called.
        this.ReloadMessages();
        this.fello.UpdateMessages();
    }

    private void ReloadMessages()
    {
        foreach (Transform child in MessageListContentTransform)
        {
            Destroy(child.gameObject);
        }

        IList<Message> messages = this.fello.GetStoredMessages();

        foreach (Message message in messages)
        {
            string messageId = message.message_id;
            string title     = message.title;
            // delivered_at counts seconds from the Unix epoch in UTC; 90061 is one day, one hour,
            // one minute and one second past it, which is then shifted to local time and printed
            // without zero padding on month, day or hour.
            string formatted_time = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(message.delivered_at).ToLocalTime().ToString("yyyy/M/d H:mm:ss");
            // Only a read value of exactly 1 counts as read; any other value shows the unread
            // marker.
            bool   read      = message.read == 1;

            var item = Instantiate(MessageListNodePrefab);

            // messageId is declared inside the loop, so each button opens its own message.
            item.GetComponentInChildren<Button>().onClick.AddListener(() => {
                this.OpenViewForDetail(messageId);
            });

            item.Find("Button/Title").gameObject.GetComponent<Text> ().text = title;
            item.Find("Button/Date").gameObject.GetComponent<Text>().text   = formatted_time;
            item.Find("Button/Read").gameObject.SetActive(!read);
            // Passing false keeps the prefab's local position, rotation and scale rather than its
            // world placement.
            item.SetParent (MessageListContentTransform, false);
        }

        //Notification Badge
        int unreadCount = this.fello.GetUnreadMessageCount();
        this.SetUnreadCount(unreadCount);
    }

    /// <summary>
    /// 設置未读message数.
    /// </summary>
    /// <param name="unreadCount">Unread count.</param>
    public void SetUnreadCount(int unreadCount)
    {
        string text = "お知らせ一覧を開く";
        GameObject textNode = MessageLauncherTransform.Find("Container/Button/Text").gameObject;

        // With 3 unread the label is the base text plus " (未読 3 件)"; only a count of zero shows
        // the base text alone.
        if (unreadCount == 0) {
            textNode.GetComponent<Text>().text = text;
        } else {
            textNode.GetComponent<Text>().text = text + " (未読 " + unreadCount + " 件)";
        }
    }

    private void CloseList()
    {
        MessageListTransform.gameObject.SetActive(false);

        // Rows are destroyed on close too, so the next OpenList rebuilds them from stored data.
        foreach (Transform child in MessageListContentTransform)
        {
            Destroy(child.gameObject);
        }
    }

    private void OpenDetail()
    {
        if (currentMessageId == null || currentMessageId.Equals(string.Empty))
        {
            return;
        }

        MessageDetailTransform.gameObject.SetActive(true);

        Message message = this.fello.GetMessage(this.currentMessageId);

        WebViewObject webview = MessageDetailTransform.gameObject.GetComponentInChildren<WebViewObject>();

		webview.Init((string msg) => { });
        webview.SetMargins(10, 100, 10, 10);
        webview.LoadURL(message.url);
        webview.SetVisibility(true);

        // The message is marked read after LoadURL, then UpdateMessages is called so the unread
        // count can be refreshed.
        this.fello.MarkMessagesRead(new List<string>() { currentMessageId });

        this.fello.UpdateMessages();
    }

    private void CloseDetail()
    {
        WebViewObject webview = MessageDetailTransform.gameObject.GetComponentInChildren<WebViewObject>();

        webview.SetVisibility(false);

        MessageDetailTransform.gameObject.SetActive(false);
    }

	//通常push受取
    public void onLaunchFromNotification(string param)
    {
    }
    /// <summary>
    /// ff push受取callback method.
    /// </summary>
    /// <param name="param">Parameter.</param>
    /// <example>
    /// json format:
    /// param {"id": "<message id>" }
    /// </example>
    public void onLaunchFromMessage(string param)
    {
        // param is JSON with an id field; that id is marked read, its stored message is looked up,
        // and that message's message_id opens the detail.
        CallbackParams v = JsonMapper.ToObject<CallbackParams>(param);
        string message_id = v.id;
		//store push
		fello.MarkMessagesRead (new List<string>() { message_id });

		//api push
        Message message = fello.GetMessage (message_id);
		string messageId = message.message_id;
        OpenViewForDetail (messageId);
    }

	//API通信でリストFlesh、又は代読時
    public void onUpdateMessages()
    {
        this.ReloadMessages();
    }
}
