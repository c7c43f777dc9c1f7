// Stand-in for the FelloPush notices SDK (FelloPush, Message, CallbackParams): the notices store
// is local: it holds the messages that arrived and their read flags, and tells the game on the
// same GameObject by SendMessage.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Message
{
    public string message_id;
    public string title;
    public long delivered_at; // unix seconds
    public int read;          // 1 = read
    public string url;
}

public class CallbackParams
{
    public string id;
}

public class FelloPush : MonoBehaviour
{
    private readonly List<Message> messages = new List<Message>();

    public IList<Message> GetStoredMessages() => new List<Message>(messages);
    public void UpdateMessages() => gameObject.SendMessage("onUpdateMessages");
    public int GetUnreadMessageCount() => messages.Count(m => m.read != 1);
    public Message GetMessage(string id) => messages.FirstOrDefault(m => m.message_id == id);

    public void MarkMessagesRead(List<string> ids)
    {
        foreach (Message m in messages.Where(m => ids.Contains(m.message_id))) m.read = 1;
    }

    // Host side: a notice arrives (unread, delivered now).
    public void Arrive(string id, string title, string url)
    {
        messages.Add(new Message
        {
            message_id = id, title = title, url = url, read = 0,
            delivered_at = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
        });
        UpdateMessages();
    }

    // Host side: a notice arrives and the app is opened from it.
    public void Deliver(string id, string title, string url)
    {
        Arrive(id, title, url);
        gameObject.SendMessage("onLaunchFromMessage", "{\"id\":" + System.Text.Json.JsonSerializer.Serialize(id) + "}");
    }
}
