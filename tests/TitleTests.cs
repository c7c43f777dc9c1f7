/*
 * Tests the title screen and what it leads to: help, the sound toggle, review and ranking dialogs,
 * the rotating top banner, the full web view, the back-key ad, notices, the debug console and
 * language switching. Helpers read the host's ad line, wait for the first banner change, and
 * replay and clear a stage from its result, which the review tests use to count clears. Many
 * checks read printed host lines or saved preferences rather than scene objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>
	/// Takes the first "ads: " line of the host's state dump; First throws if no such line exists.
	/// </summary>
	string Ads { get { return Host.Show().Split('\n').First(l => l.StartsWith("ads: ")); } }


	static float Alpha(string name) { return GameObject.Find(name).GetComponent<Image>().color.a; }

	// Until the top banner's first change (8 s after the server's answer), to within 0.05 s.
	void WaitForFirstBanner()
	{
		Image banner = GameObject.Find("TopBanner").GetComponent<Image>();
		Sprite first = banner.sprite;
		// Polls in 0.05 s steps, capped at 200 steps (10 s), until the sprite differs from the one
		// first shown.
		for (int i = 0; i < 200 && banner.sprite == first; i++)
			Do("wait 0.05");
	}

	// From a result: the same stage again, cleared.
	void ClearAgain()
	{
		Do("tap SP_RESULT_RETRY", "wait 1");
		// The start help shows on only some starts, so it is closed only when present.
		if (Active("SP_INGAME_START_HELP_CLOSE"))
			Do("tap SP_INGAME_START_HELP_CLOSE");
		Trace();
		Do("wait 1.5");
	}

	[Fact]
	public void TitleHelpHidesTheBottomBannerWhileOpen()
	{
		BootServed();
		// The help hides the bottom banner, and closing the help restores it.
		Assert.NotEqual("ads: none", Ads);
		Do("tap SP_TITLE_HELP_OPEN");
		Assert.Equal("help_title_jp", SpriteOf("HelpImage"));
		Assert.Equal("ads: none", Ads);
		Do("tap SP_TITLE_HELP_CLOSE");
		Assert.False(Active("HelpRoot_Title"));
		Assert.Equal("ads: adfurikun banner 1", Ads);
	}

	[Fact]
	public void SoundButtonMutesEverySourceAndTheFlagHoldsOverTheNextBgm()
	{
		BootServed();
		Do("tap SOUND_BUTTON");
		Assert.All(Volumes, v => Assert.Equal(0f, v));
		Assert.Equal("sound_off", SpriteOf("SOUND_BUTTON"));
		Do("tap SOUND_BUTTON");
		Assert.All(Volumes, v => Assert.Equal(1f, v));
		Assert.Equal("sound_on", SpriteOf("SOUND_BUTTON"));
		// The third tap leaves sound off; the stage's BGM then plays at volume 0, so the off state
		// also covers music started later.
		Do("tap SOUND_BUTTON");
		StartStage(1);
		Assert.True(GameObject.Find("BGM_0002").GetComponent<AudioSource>().isPlaying);
		Assert.All(Volumes, v => Assert.Equal(0f, v));
	}

	[Fact]
	public void ReviewYesOpensTheStoreAndNeverAsksAgain()
	{
		BootServed();
		// With the count at 2, the next clear asks for a review.
		Data.setUSER_REVIEW_COUNT(2);
		StartStage(1);
		Trace();
		Do("wait 1.5");
		Assert.True(DialogManager.Instance.IsOpen);
		Assert.Equal("レビューのお願い", DialogManager.Instance.Title);
		// Counting the button sound before and after shows that Yes plays it once.
		int se = PrintedCount("se: SE_0001 pitch 1");
		Do("dialog yes");
		Assert.True(Printed("open url: https://store.example/android/one-stroke"));
		Assert.Equal(se + 1, PrintedCount("se: SE_0001 pitch 1"));
		// After Yes the flag is 1, and another clear at count 2 does not ask again, so the review
		// dialog was printed only once.
		Assert.Equal("1", SavedPref("IS_REVIEW_NOTHUNKS"));
		Data.setUSER_REVIEW_COUNT(2);
		ClearAgain();
		Assert.Equal(1, PrintedCount("dialog: レビューのお願い"));
	}

	[Fact]
	public void EveryThirdClearAsksForAReviewAndNoOnlyCloses()
	{
		BootServed();
		StartStage(1);
		Trace();
		Do("wait 1.5");
		// The counter goes 1, then 2, then back to 0 when the third clear opens the dialog.
		Assert.Equal("1", SavedPref("USER_REVIEW_COUNT"));
		ClearAgain();
		Assert.Equal("2", SavedPref("USER_REVIEW_COUNT"));
		Assert.False(DialogManager.Instance.IsOpen);
		ClearAgain();
		Assert.True(DialogManager.Instance.IsOpen);
		Assert.Equal("0", SavedPref("USER_REVIEW_COUNT"));
		// Only two of the three clears print an interstitial.
		Assert.Equal(2, PrintedCount("i-mobile full-screen ad: IM-INTERSTITIAL"));
		Do("dialog no");
		Assert.False(Printed("open url"));
		// No leaves the never-ask flag at 0 and opens no page.
		Assert.Equal("0", SavedPref("IS_REVIEW_NOTHUNKS"));
	}

	[Fact]
	public void RankingAsksForConsentUntilGivenThenShowsAtOnce()
	{
		Boot();
		// Refusing shows no board, and the consent dialog comes back on the next tap.
		Do("tap TITLE_RANKING_INIT", "dialog no");
		Assert.False(Printed("ranking board:"));
		Do("tap TITLE_RANKING_INIT");
		Assert.Equal(2, PrintedCount("dialog: ランキングへの送信"));
		Do("dialog yes");
		Assert.True(Printed("ranking board:"));
		Assert.Equal("1", SavedPref("IS_RANKING_CONFIRM"));
		// After consent, with printed lines cleared, a tap shows the board and no dialog.
		EngineHost.Printed.Clear();
		Do("tap TITLE_RANKING_INIT");
		Assert.True(Printed("ranking board:"));
		Assert.False(Printed("dialog:"));
	}

	[Fact]
	public void TopBannerChangesEveryEightSecondsAndOpensItsUrl()
	{
		BootServed();
		WaitForFirstBanner();
		// The banner holds for 8 s: still banner_7 at 7.9 s and banner_3 by 8.1 s; JumpURL opens
		// the current banner's link.
		Do("wait 7.9");
		Assert.Equal("banner_7", SpriteOf("TopBanner"));
		Do("wait 0.2", "tap JumpURL");
		Assert.Equal("banner_3", SpriteOf("TopBanner"));
		Assert.True(Printed("open url: https://playstore.example/app/app3"));
	}

	[Fact]
	public void TopBannerSkipsDisabledFlagsAndWrapsToTheLowestEnabled()
	{
		BootServed();
		WaitForFirstBanner();
		List<string> shown = new List<string> { SpriteOf("TopBanner") };
		for (int i = 0; i < 3; i++) {
			Do("wait 8.05");
			shown.Add(SpriteOf("TopBanner"));
		}
		// The order is 7, 3, 4, 7: disabled banners are skipped, and after 7 it wraps to the
		// lowest enabled, 3.
		Assert.Equal(new[] { "banner_7", "banner_3", "banner_4", "banner_7" }, shown);
	}

	[Fact]
	public void FullWebViewOpensUrlZAndItsCloseSetsTheTopViewAgain()
	{
		BootServed();
		Do("tap FullWebViewOpen");
		Assert.True(Printed("open url: https://apps.example/more?locale=jp"));
		// The manager's web view field is null while the full view is open, and a new visible one
		// exists after it closes.
		WebViewObject before = (WebViewObject)Field(Get<WebViewManager>(), "webViewObject");
		Do("tap FullWebViewClose");
		WebViewObject after = (WebViewObject)Field(Get<WebViewManager>(), "webViewObject");
		Assert.True(before == null && after != null);
		Assert.True(after.Visible);
		Assert.Equal("0,0,0,1766", after.Margins);
		// The title's ads are set again, now routed by the server's answer.
		Assert.Contains("ads: adfurikun banner 1", Host.Show());
	}

	[Fact]
	public void BackKeyOpensDirectTapAndLeavingItQuits()
	{
		Boot();
		Do("key back");
		Assert.Contains("full-screen ad: DirectTap", Host.Show());
		Do("adclose");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void DirectTapDismissCauses()
	{
		string[] labels = { "back button", "close button", "finish button", "outside", "open url", "download" };
		for (int cause = 0; cause < 6; cause++) {
			Boot();
			Do("key back", "adclose " + cause, "key back");
			// Causes 0 to 2 quit; cause 3 (outside) brings the ad back on the second back press,
			// giving two shown lines; causes 4 and 5 neither quit nor show it again. Each cause
			// logs its own label.
			Assert.Equal(cause <= 2, EngineHost.QuitRequested);
			Assert.Equal(cause == 3 ? 2 : 1, PrintedCount("directtap full-screen ad shown"));
			Assert.Contains(">" + labels[cause], DebugLog);
		}
	}

	[Fact]
	public void NoticesListOpenAndMarkReadAndAPushOpensItsPage()
	{
		Boot();
		Do("notice n1 Update https://news.example/1", "notice n2 Big event https://news.example/2");
		// Two notices give an unread count of 2 on the launcher.
		Assert.Equal("お知らせ一覧を開く (未読 2 件)", GameObject.Find("MessageLauncher/Container/Button/Text").GetComponent<Text>().text);
		Do("tap OpenView");
		Transform list = GameObject.Find("MessageListContent").transform;
		Assert.Equal("Big event", list.GetChild(1).Find("Button/Title").GetComponent<Text>().text);
		long delivered = GameObject.Find("FelloPush").GetComponent<FelloPush>().GetMessage("n2").delivered_at;
		// The list shows delivered_at read as Unix seconds, converted to local time.
		Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(delivered).LocalDateTime.ToString("yyyy/M/d H:mm:ss"), list.GetChild(1).Find("Button/Date").GetComponent<Text>().text);
		Do("tap Button 2");
		WebViewObject web = GameObject.Find("DetailWebView").GetComponent<WebViewObject>();
		Assert.True(web.Visible && web.Url == "https://news.example/2");
		// Closing the detail and then the list drops the unread count from 2 to 1.
		Do("tap CloseView");
		Assert.Equal(new[] { true, false }, Enumerable.Range(0, 2).Select(i => list.GetChild(i).Find("Button/Read").gameObject.activeSelf));
		Do("tap CloseView");
		Assert.Equal("お知らせ一覧を開く (未読 1 件)", GameObject.Find("MessageLauncher/Container/Button/Text").GetComponent<Text>().text);
		// A push opens the detail view on its own URL directly, without the list.
		Do("push n3 Sale today https://news.example/3");
		Assert.True(Active("MessageDetail") && web.Visible && web.Url == "https://news.example/3");
	}

	[Fact]
	public void DebugConsoleTogglesFilterLinesAndPanel()
	{
		BootServed();
		// After LogReset, one tap on each toggle leaves NOS at alpha 1 and the other three at 0.
		Do("tap LogReset", "tap ChangeNOS", "tap ChangeGB", "tap ChangeIG", "tap ChangeAD");
		Assert.Equal(new[] { 1f, 0f, 0f, 0f }, new[] { "ChangeNOS", "ChangeGB", "ChangeIG", "ChangeAD" }.Select(Alpha));
		Assert.Contains("ChangeGB [debug_toggle alpha 0]", Host.Show());
		Do("pause", "resume", "tap FullWebViewClose");
		// The log starts with the reset marker and the pause entry; with those toggles off,
		// GameBase entries and the FullWebViewClose tap are left out.
		Assert.StartsWith(">!!Reset!!\n 1>applicationWillResignActive or onPause : DataManager", DebugLog);
		Assert.DoesNotContain("GameBase", DebugLog);
		Assert.DoesNotContain("FullWebViewClose", DebugLog);
		Do("tap Panel");
		// Panel switches the debug panel between alpha 0 and 0.7.
		Assert.Equal(0f, Alpha("DebugPanel"));
		Do("tap Panel");
		Assert.Equal(0.7f, Alpha("DebugPanel"));
		Do("tap ConsolOff");
		Assert.False(Active("DebugConsole"));
	}

	[Fact]
	public void LanguageChangeWhilePausedTakesEffectOnResume()
	{
		Boot(SystemLanguage.English);
		Assert.Equal("title_logo_en", SpriteOf("TitleLogo"));
		Do("tap TITLE_RANKING_INIT", "dialog no");
		Assert.Equal("Send to ranking", DialogManager.Instance.Title);
		// A language change while paused applies on resume: the logo and the dialog title switch
		// to Japanese.
		Do("pause", "lang ja", "resume");
		Assert.Equal("title_logo_jp", SpriteOf("TitleLogo"));
		Do("tap TITLE_RANKING_INIT");
		Assert.Equal("ランキングへの送信", DialogManager.Instance.Title);
	}
}
