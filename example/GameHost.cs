using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The device and the Unity player around the game: boots it with the game-info server
// stand-in, runs frames, turns typed commands into input and prints the screen.
public class GameHost : IDisposable
{
	readonly GameServer.GameInfoServer server;

	public GameHost(string prefsPath = null, SystemLanguage? language = null, string gameName = "sample_puzzle")
	{
		EngineHost.Reset(prefsPath);
		IMobileSdkAdsUnityPlugin.Reset();
		DirectTapPluginAndroid.Reset();
		DialogManager.Reset();
		Kayac.Lobi.SDK.LobiRankingAPIBridge.Reset();
		if (language != null)
			EngineHost.SystemLanguage = language.Value;
		server = GameServer.GameInfoServer.Start();
		Scenes.GameInfoUrl = server.BaseUrl + "/games/get_game.php?game_name=" + gameName;
		Scenes.Register();
		Application.LoadLevelAdditive("GameBase");
		EngineHost.RunSeconds(1f);
	}

	public static SystemLanguage ParseLanguage(string name)
	{
		return name.StartsWith("ja", StringComparison.OrdinalIgnoreCase) || name.StartsWith("jp", StringComparison.OrdinalIgnoreCase)
			? SystemLanguage.Japanese : SystemLanguage.English;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Runs one command; false when it ends the session.
	public bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0]) {
		case "quit":
			return false;
		case "tap":
			Button button = FindButton(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
			if (button && button.interactable)
				button.onClick.Invoke();
			else
				EngineHost.Print("no button to tap: " + w[1]);
			break;
		case "down":
			EngineHost.SetMouse(new Vector3(F(w[1]), F(w[2]), 0), true, true, false);
			break;
		case "move":
			EngineHost.SetMouse(new Vector3(F(w[1]), F(w[2]), 0), false, true, false);
			break;
		case "up":
			EngineHost.SetMouse(Input.mousePosition, false, false, true);
			break;
		case "key":
			EngineHost.SetKey(KeyCode.Escape);
			break;
		case "pause":
		case "resume":
			EngineHost.ApplicationPause(w[0] == "pause");
			break;
		case "lang":
			EngineHost.SystemLanguage = ParseLanguage(w[1]);
			break;
		case "wait":
			EngineHost.RunSeconds(F(w[1]));
			return !EngineHost.QuitRequested;
		case "dialog":
			DialogManager.Instance.Answer(w[1] == "yes");
			break;
		case "adclose":
			CloseFullScreenAd(w.Length > 1 ? int.Parse(w[1]) : 1);
			break;
		case "push":
		case "notice":
			FelloPush fello = GameObject.Find("FelloPush").GetComponent<FelloPush>();
			if (w[0] == "push")
				fello.Deliver(w[1], string.Join(" ", w, 2, w.Length - 3), w[w.Length - 1]);
			else
				fello.Arrive(w[1], string.Join(" ", w, 2, w.Length - 3), w[w.Length - 1]);
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			EngineHost.Print("unknown command: " + w[0]);
			break;
		}
		EngineHost.RunFrame();
		return !EngineHost.QuitRequested;
	}

	// The n-th active object of that name with a Button, in the order `show` prints them.
	static Button FindButton(string name, int n)
	{
		foreach (GameObject root in EngineHost.RootObjects())
			if (root.activeSelf)
				foreach (Button b in root.GetComponentsInChildren<Button>())
					if (b.name == name && --n == 0)
						return b;
		return null;
	}

	static void CloseFullScreenAd(int cause)
	{
		AdfurikunUtility adfurikun = UnityEngine.Object.FindObjectOfType<AdfurikunUtility>();
		if (DirectTapPluginAndroid.IsFullScreenOpen)
			DirectTapPluginAndroid.Leave(cause);
		else if (adfurikun && adfurikun.IsFullScreenOpen)
			adfurikun.CloseFullScreen();
		else if (IMobileSdkAdsUnityPlugin.OpenFullScreen != null)
			IMobileSdkAdsUnityPlugin.CloseFullScreen();
		else
			EngineHost.Print("no full-screen ad is open");
	}

	// The screen: the active objects with what each shows, then sound, ads, dialog and web views.
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in EngineHost.RootObjects())
			if (root.activeSelf)
				ShowObject(sb, root, 0);
		AudioSource bgm = null;
		List<string> volumes = new List<string>();
		foreach (AudioSource s in UnityEngine.Object.FindObjectOfType<SoundManager>().GetComponentsInChildren<AudioSource>()) {
			if (s.isPlaying && s.name.StartsWith("BGM"))
				bgm = s;
			volumes.Add(s.name + " " + s.volume);
		}
		sb.AppendLine("BGM: " + (bgm ? bgm.name : "none") + " | volume: " + string.Join(", ", volumes));
		List<string> ads = new List<string>(IMobileSdkAdsUnityPlugin.VisibleAds());
		AdfurikunUtility adfurikun = UnityEngine.Object.FindObjectOfType<AdfurikunUtility>();
		if (adfurikun)
			ads.AddRange(adfurikun.VisibleAds());
		sb.AppendLine("ads: " + (ads.Count == 0 ? "none" : string.Join("; ", ads)));
		if (DirectTapPluginAndroid.IsFullScreenOpen)
			sb.AppendLine("full-screen ad: DirectTap");
		if (adfurikun && adfurikun.IsFullScreenOpen)
			sb.AppendLine("full-screen ad: Adfurikun");
		if (IMobileSdkAdsUnityPlugin.OpenFullScreen != null)
			sb.AppendLine("full-screen ad: i-mobile " + IMobileSdkAdsUnityPlugin.OpenFullScreen);
		if (DialogManager.Instance.IsOpen)
			sb.AppendLine("dialog: " + DialogManager.Instance.Title + " / " + DialogManager.Instance.Message);
		foreach (GameObject root in EngineHost.RootObjects())
			foreach (WebViewObject web in root.GetComponentsInChildren<WebViewObject>())
				if (web.Visible)
					sb.AppendLine("web view: " + web.Url + " margins " + web.Margins);
		return sb.ToString();
	}

	static void ShowObject(StringBuilder sb, GameObject go, int depth)
	{
		sb.Append(' ', depth * 2).Append(go.name);
		foreach (Component c in go.GetComponents<Component>()) {
			Image img = c as Image;
			if (img && img.enabled && img.sprite)
				sb.Append(" [" + img.sprite.name + (img.color.a < 1f ? " alpha " + img.color.a.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]");
			Text text = c as Text;
			if (text && text.text.Length > 0) {
				string[] lines = text.text.Split('\n');
				sb.Append(" \"" + string.Join(" / ", lines, Math.Max(0, lines.Length - 6), Math.Min(6, lines.Length)) + "\"");
			}
			SpriteRenderer sr = c as SpriteRenderer;
			if (sr)
				sb.Append(" alpha " + sr.color.a.ToString("0.##", CultureInfo.InvariantCulture));
			Button b = c as Button;
			if (b)
				sb.Append(b.interactable ? " (button)" : " (button, not interactable)");
		}
		if (go.transform.parent && go.transform.parent.name == "Points")
			sb.Append(" @ " + go.transform.position.x.ToString("0", CultureInfo.InvariantCulture) + " " + go.transform.position.y.ToString("0", CultureInfo.InvariantCulture));
		sb.AppendLine();
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf)
				ShowObject(sb, child.gameObject, depth + 1);
	}

	public void Dispose()
	{
		server.Dispose();
	}
}
