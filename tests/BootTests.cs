using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootShowsTitleAndTakesTheServersSettings()
	{
		BootServed();
		Assert.True(Active("TitleRoot"));
		Assert.Equal("0 STAGES", GameObject.Find("TitleStageCount").GetComponent<Text>().text);
		Assert.True(GameObject.Find("BGM_0001").GetComponent<AudioSource>().isPlaying);
		Assert.True(Printed("analytics: event アプリ起動 / 起動回数1 / 起動"));
		Assert.True(Printed("gree reward action: install"));
		Assert.Equal(3f, Get<GameBase>().getAndroidDensity());
		Assert.Equal(40, DataManager.StageDB.GetAllConfigs().Count);
		Assert.True(Get<SelectManager>().getIsBTMakeEnd());
		Assert.Equal("00000000011001", Get<GameBase>().urlX);
		Assert.Equal("https://apps.example/more?locale=jp", Get<GameBase>().urlZ);
		Assert.Equal(0, Data.AD_IS_DEBUG);
		Assert.Equal("A", Data.AD_BANNER_JP);
		Assert.True(Active("TITLT_WALL_OPEN"));
		Assert.True(Active("FullWebViewOpen"));
		Assert.True(Active("TopBanner"));
		Assert.Contains("web view:  margins 0,0,0,1766", Host.Show());
		Assert.Contains("WWW Ok!", DebugLog);
	}

	[Fact]
	public void WithoutAnAnswerTheDebugAdsStayAndTheButtonsHide()
	{
		Boot(SystemLanguage.Japanese, "no_such_game");
		Until(() => DebugLog.Contains("WWW Error: 404"));
		Assert.Equal(0, Data.AD_STATE_FINISH);
		Assert.Equal(1, Data.AD_IS_DEBUG);
		Assert.False(Active("TITLT_WALL_OPEN"));
	}

	[Fact]
	public void SecondLaunchKeepsProgressAndRereadsMaxStage()
	{
		Boot();
		Data.setUSER_MAX_STAGE(5);
		Data.setUSER_REVIEW_COUNT(2);
		Do("tap SOUND_BUTTON", "quit");
		File.WriteAllText(Prefs, File.ReadAllText(Prefs).Replace("MAX_STAGE=40", "MAX_STAGE=99"));
		Boot();
		Assert.Equal(2, Data.PLAY_COUNT);
		Assert.Equal(5, Data.USER_MAX_STAGE);
		Assert.Equal(2, Data.USER_REVIEW_COUNT);
		Assert.Equal(0, Data.IS_SOUND_ON);
		Assert.Equal("sound_off", SpriteOf("SOUND_BUTTON"));
		Assert.All(Volumes, v => Assert.Equal(0f, v));
		Assert.Equal(40, Data.MAX_STAGE);
		Assert.Equal("2", SavedPref("PLAY_COUNT"));
		Assert.Equal("5 STAGES", GameObject.Find("TitleStageCount").GetComponent<Text>().text);
		Assert.True(Printed("起動回数2"));
		StartStage(1);
		Assert.True(GameObject.Find("BGM_0002").GetComponent<AudioSource>().isPlaying);
		Assert.All(Volumes, v => Assert.Equal(0f, v));
		Boot();
		Do("tap SOUND_BUTTON");
		Boot();
		Assert.Equal("sound_on", SpriteOf("SOUND_BUTTON"));
		Assert.All(Volumes, v => Assert.Equal(1f, v));
	}

	[Fact]
	public void InterstitialOnEveryThirdLaunch()
	{
		int[] shown = new int[4];
		for (int launch = 1; launch <= 4; launch++) {
			BootServed();
			Do("wait 3");
			shown[launch - 1] = PrintedCount("i-mobile full-screen ad: IM-INTERSTITIAL");
		}
		Assert.Equal(new[] { 0, 0, 1, 0 }, shown);
		Assert.Equal("1", SavedPref("BOOT_INTERSTITIAL_COUNT"));
	}

	[Fact]
	public void AnalyticsSendsSessionViewAndEventUnlessOff()
	{
		Boot();
		int start = EngineHost.Printed.IndexOf("analytics: session start");
		Assert.Equal(new[] { "analytics: session start", "analytics: appview タイトル", "analytics: event アプリ起動 / 起動回数1 / 起動 / 0", "analytics: session end" },
			EngineHost.Printed.GetRange(start, 4));
		Scenes.Set(Get<GAManager>(), "isGA", false);
		EngineHost.Printed.Clear();
		Get<GAManager>().TrackingInit(GAManager.TrackingType.GAME_START_RETRY);
		Assert.False(Printed("analytics"));
	}

	[Fact]
	public void ResumeAsksTheServerAgainThirtySecondsLater()
	{
		BootServed();
		Do("pause", "resume", "wait 29");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(DebugLog, "WWW Ok!"));
		Do("wait 2");
		Until(() => System.Text.RegularExpressions.Regex.Matches(DebugLog, "WWW Ok!").Count == 2);
	}
}
