// Stand-in for the native dialog plugin (DialogManager): prints the dialog, stays open until the
// user answers, then calls back with the answer.
using UnityEngine;

public class DialogManager
{
    private static DialogManager instance;
    public static DialogManager Instance => instance ?? (instance = new DialogManager());

    private string decide, cancel, close;
    private System.Action<bool> callback;

    public bool IsOpen { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }

    public void SetLabel(string decide, string cancel, string close)
    {
        this.decide = decide; this.cancel = cancel; this.close = close;
    }

    public void ShowSelectDialog(string title, string message, System.Action<bool> callback) => Open(title, message, callback);
    public void ShowSubmitDialog(string title, string message, System.Action<bool> callback) => Open(title, message, callback);

    private void Open(string title, string message, System.Action<bool> cb)
    {
        Title = title; Message = message; callback = cb; IsOpen = true;
        // Nothing is drawn on screen here; the dialog exists only as this printed line and the
        // IsOpen flag until the host calls Answer.
        EngineHost.Print($"dialog: {title} / {message} [{decide}|{cancel}]");
    }

    // Host side.
    public void Answer(bool yes)
    {
        IsOpen = false;
        callback(yes);
    }

    public static void Reset() => instance = null;
}
