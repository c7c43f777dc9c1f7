/*
 * Checks the parts of the game outside play itself: ad placement by language and setting, the
 * rectangle ad split, the wall ad, stage table parsing, the answer log file, sign-in, sound calls,
 * the text pop-up and message lookup. Ads joins the visible ads of both networks into one string,
 * so a test can check presence or absence by substring.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	static string Ads { get { return string.Join("; ", IMobileSdkAdsUnityPlugin.VisibleAds().Concat(Get<AdfurikunUtility>().VisibleAds())); } }

	[Fact]
	public void AdNetworkPerSettingAndLanguage()
	{
		BootServed(SystemLanguage.Japanese);
		Do("tap StartButton", "wait 0.5");
		// Japanese uses one network's banner plus an icon; English swaps to the other network's
		// banner and adds two square custom slots.
		Assert.Contains("adfurikun banner 1", Ads);
		Assert.DoesNotContain("i-mobile BANNER", Ads);
		Assert.Contains("i-mobile ICON", Ads);
		Assert.DoesNotContain("adfurikun custom 5", Ads);
		BootServed(SystemLanguage.English);
		Do("tap StartButton", "wait 0.5");
		Assert.DoesNotContain("i-mobile ICON", Ads);
		Assert.Contains("i-mobile BANNER", Ads);
		Assert.Contains("adfurikun custom 5 BANNER_SQUARE_SIZE", Ads);
		Assert.Contains("adfurikun custom 8 BANNER_SQUARE_SIZE", Ads);
	}

	[Fact]
	public void RectangleFollowsThePercentageAndAShowAlwaysShowsOne()
	{
		BootServed();
		AdManager ads = Get<AdManager>();
		// At AD_RECTANGLE 0 a show gives the custom rectangle and no medium rectangle.
		Data.AD_RECTANGLE = 0;
		ads.showRectangle(true);
		Assert.Contains("adfurikun custom 4 BANNER_RECT_SIZE", Ads);
		Assert.DoesNotContain("MEDIUM_RECTANGLE", Ads);
		Data.AD_RECTANGLE = 50;
		// At 50, each of 200 shows must leave exactly one of the two rectangles visible, never
		// both or none; the message names the failing show.
		for (int i = 0; i < 200; i++) {
			ads.showRectangle(true);
			Assert.True(Ads.Contains("MEDIUM_RECTANGLE") != Ads.Contains("adfurikun custom 4"), "one rectangle after show " + i);
		}
	}

	[Fact]
	public void WallGoesThroughAdfurikunWithTheBackPanelWhileOpen()
	{
		BootServed();
		Do("tap TITLT_WALL_OPEN");
		Assert.True(Printed("adfurikun wall ad shown"));
		Assert.True(Active("AdBackPanel"));
		Do("adclose");
		Assert.False(Active("AdBackPanel"));
		Assert.Contains("AdfurikunWallAdClose", DebugLog);
	}

	[Fact]
	public void StageDatabaseSkipsInvalidRowsAndHandsOutACopy()
	{
		StageDatabase db = new StageDatabase();
		// Of these rows only IDs 1 and 2 are kept; the header, the row with ID "invalid" and the
		// blank line are dropped.
		db.ParseConfig("ID\tRoot\tGrids\n1\t[1,2]\t[5,9]\ninvalid\t[1]\t[1]\n\n2\t[2,1]\t[7,80]\n");
		Assert.Equal(new[] { "1", "2" }, db.GetAllConfigs().Select(c => c.ID));
		Assert.Equal("[7,80]", db.GetConfig("2").Grids);
		// An unknown ID returns a config whose ID is null, not a null config.
		Assert.Null(db.GetConfig("invalid").ID);
		// Clearing the returned list leaves the database's own count at 2, so each call hands out
		// a copy.
		db.GetAllConfigs().Clear();
		Assert.Equal(2, db.GetAllConfigs().Count);
	}

	[Fact]
	public void AnswerLogAppendsLines()
	{
		Boot();
		string path = Application.dataPath + "/GameBase/Resources/text/AnsLog.txt";
		// Deleting first means the check sees only the two lines written here.
		File.Delete(path);
		Data.ansLogInit();
		Data.setAndLog("first");
		Data.setAndLog("second");
		Data.ansLogFinish();
		Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(path));
		File.Delete(path);
	}

	[Fact]
	public void SignInFailsWithoutAService()
	{
		Boot();
		RankingManager.Auth();
		Assert.Contains("Failed to authenticate", DebugLog);
	}

	[Fact]
	public void SoundCallsSkipReplaysStopBothAndResetPitch()
	{
		Boot();
		SoundManager sound = Get<SoundManager>();
		AudioSource bgm1 = GameObject.Find("BGM_0001").GetComponent<AudioSource>(), bgm2 = GameObject.Find("BGM_0002").GetComponent<AudioSource>();
		sound.PlayBGM(SoundManager.SOUND_ID.BGM_0002);
		bgm1.Play();
		// Playing the already playing BGM_0002 again does nothing, so BGM_0001, started directly,
		// keeps playing; stopping BGM_0001 then leaves neither playing.
		sound.PlayBGM(SoundManager.SOUND_ID.BGM_0002);
		Assert.True(bgm1.isPlaying);
		sound.StopBGM(SoundManager.SOUND_ID.BGM_0001);
		Assert.False(bgm1.isPlaying);
		Assert.False(bgm2.isPlaying);
		sound.PlaySE_PitchShifter(SoundManager.SOUND_ID.SE_0003, 1.2f);
		Assert.Equal("se: SE_0003 pitch 1.2", EngineHost.Printed.Last());
		// A plain PlaySE after a pitch-shifted one prints pitch 1, so the pitch is reset.
		sound.PlaySE(SoundManager.SOUND_ID.SE_0003);
		Assert.Equal("se: SE_0003 pitch 1", EngineHost.Printed.Last());
	}

	[Fact]
	public void TextPopUpOnMultiplesOfTheRate()
	{
		Boot();
		iMobileManager im = Get<iMobileManager>();
		im.iMobileTextPopUp_CountLimited();
		Assert.False(Printed("IM-TEXT_POPUP"));
		// The starting play count prints no pop-up, while a count of 6 prints one.
		Data.PLAY_COUNT = 6;
		im.iMobileTextPopUp_CountLimited();
		Assert.True(Printed("i-mobile full-screen ad: IM-TEXT_POPUP"));
	}

	[Fact]
	public void ReadMessageMapsLinesToIds()
	{
		Boot(SystemLanguage.English);
		Assert.Equal("One Stroke Puzzle", Data.ReadMessage(DataManager.MESSAGE_IDS.MSG_APPTITLE));
		Assert.Equal("Quit the app?", Data.ReadMessage(DataManager.MESSAGE_IDS.MSG_APPQUIT));
		Assert.Contains("\n", Data.ReadMessage(DataManager.MESSAGE_IDS.MSG_REVIEW_TEXT));
		// Changing the system language switches the lookup without a reboot.
		EngineHost.SystemLanguage = SystemLanguage.Japanese;
		Assert.Equal("ひと筆パズル", Data.ReadMessage(DataManager.MESSAGE_IDS.MSG_APPTITLE));
	}
}
