/*
 * Drives the in-game screen end to end and checks what it shows, plays, saves and prints. Each
 * test boots the game, sometimes unlocks stages by saving a maximum and booting again, and starts
 * a stage. It then feeds taps, drags and waits through Do and reads the scene back by object name.
 * Route gives the stage's expected path and LightLines the count of lit segments, so most checks
 * compare drawn progress with the stage's configured root. Several checks sit just before and just
 * after a wait, which fixes the moment a result, retraction or reset takes effect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	/// <summary>
	/// The second Boot runs after the new maximum is written, so each test starts from a game that
	/// reads the stored value at start-up.
	/// </summary>
	void Unlock(int stage, SystemLanguage language = SystemLanguage.Japanese)
	{
		Boot(language);
		Data.setUSER_MAX_STAGE(stage);
		Boot(language);
	}

	static AudioSource Source(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }

	/// <summary>
	/// Slots are 1-based: slot 1 reads the first child of Points, which matches route entries such
	/// as Route[1].
	/// </summary>
	static string PointSprite(int slot) { return GameObject.Find("Points").transform.GetChild(slot - 1).GetComponent<Image>().sprite.name; }

	/// <summary>
	/// Strips the brackets at both ends and splits on commas, so "[3,1,4]" gives {3,1,4}; "[]"
	/// leaves one empty piece, and int.Parse throws on it.
	/// </summary>
	static int[] Ints(string json) { return json.Trim('[', ']').Split(',').Select(int.Parse).ToArray(); }

	/// <summary>
	/// Printed text of the full-screen interstitial; tests count it to check that one follows a
	/// clear, a give-up or a return to the title.
	/// </summary>
	const string Interstitial = "i-mobile full-screen ad: IM-INTERSTITIAL";

	[Fact]
	public void GameScreenShowsTheStagesPointsGuideLinesNumberAndEnglishFrame()
	{
		Unlock(12, SystemLanguage.English);
		StartStage(12);
		StageConfig config = DataManager.StageDB.GetConfig("12");
		// Points are expected in ascending id order, each named "0" + id + "_grid_" + the quotient
		// and remainder of id - 1 divided by 33; for example id 5 gives "05_grid_0_4" and id 34
		// gives "034_grid_1_0".
		Assert.Equal(Ints(config.Grids).OrderBy(id => id).Select(id => "0" + id + "_grid_" + (id - 1) / 33 + "_" + (id - 1) % 33),
			GameObject.Find("Points").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal(Ints(config.Root), Route);
		// A route of n points has n - 1 dark guide segments, one between each pair of consecutive
		// points.
		Assert.Equal(Route.Length - 1, GameObject.Find("DarkLines").transform.childCount);
		Transform view = GameObject.Find("StageView").transform;
		// Stage 12 is drawn with two digit sprites: 2 in the ones place (NUM_001) and 1 in the
		// tens place (NUM_010).
		Assert.Equal("num_2", view.Find("NUM_001").GetComponent<Image>().sprite.name);
		Assert.Equal("num_1", view.Find("NUM_010").GetComponent<Image>().sprite.name);
		Assert.Equal("main_frame_score_en", SpriteOf("StageView"));
		Assert.True(Source("BGM_0002").isPlaying);
		Assert.False(Active("HelpRoot_IGStart"));
	}

	[Fact]
	public void FirstStageStartHelpBlinksAndHoldsTheGameUntilClosed()
	{
		Boot();
		Do("tap StartButton", "wait 0.5", "tap SP_SelectButton1", "wait 1");
		Assert.Equal("main_frame_score_jp", SpriteOf("StageView"));
		Image help = GameObject.Find("StartHelpImage").GetComponent<Image>();
		// Two alpha samples taken 0.2 s apart differ, so the help image is animating rather than
		// static.
		float alpha = help.color.a;
		Do("wait 0.2");
		Assert.NotEqual(alpha, help.color.a);
		// While the help is open the game BGM has not started, and a full trace followed by 1.5 s
		// still leaves no lit line.
		Assert.False(Source("BGM_0002").isPlaying);
		Trace();
		Do("wait 1.5");
		Assert.Equal(0, LightLines);
		Do("tap SP_INGAME_START_HELP_CLOSE");
		Assert.False(Active("HelpRoot_IGStart"));
		Assert.True(Source("BGM_0002").isPlaying);
		// After the help closes, the same kind of partial trace lights lines, so input was held
		// only while the help was open.
		Trace(1);
		Assert.Equal(2, LightLines);
	}

	[Fact]
	public void TracingTheRouteClearsUnlocksAndSendsTheRanking()
	{
		BootServed();
		StartStage(1);
		// Pressing on one route point and moving to another lights one segment, and the next move
		// adds a second.
		Do(At("down", 3), At("move", 1));
		Assert.Equal(1, LightLines);
		Do(At("move", 2));
		Assert.Equal(2, LightLines);
		// The precision argument 3 compares the connect sound's pitch to three decimal places.
		Assert.Equal(1.03f, Source("SE_0003").pitch, 3);
		// The result appears between 0.9 s and 1.1 s after the last segment: it is absent at 0.9 s
		// and present 0.2 s later.
		Do(At("move", 1), "wait 0.9");
		Assert.False(Active("ResultRoot"));
		Do("wait 0.2");
		Assert.True(Active("ResultClear"));
		// Clearing stage 1 saves 2 as the unlocked maximum, and the ranking line ends with that
		// same 2.
		Assert.Equal("2", SavedPref("USER_MAX_STAGE"));
		Assert.Contains(EngineHost.Printed, l => l.StartsWith("ranking sent: ") && l.EndsWith(" 2"));
		Assert.Contains("--SendRankingCallback--", DebugLog);
		Assert.True(Source("BGM_0003").isPlaying);
		Assert.Equal(1, PrintedCount(Interstitial));
	}

	[Fact]
	public void TriangleSegmentsCountOnceOnlyTheLastClearsAndProgressStays()
	{
		Unlock(5);
		StartStage(3);
		// Going to point 1 and back to point 2 gives two lit lines on this triangle.
		Do(At("down", 2), At("move", 1), At("move", 2));
		Assert.Equal(2, LightLines);
		// After three segments and 1.5 s there is still no result; only the later move back to
		// point 2 clears the stage.
		Do(At("move", 3), "wait 1.5");
		Assert.Equal(3, LightLines);
		Assert.False(Active("ResultRoot"));
		Do(At("move", 2), "wait 1.5");
		Assert.True(Active("ResultClear"));
		// The saved maximum stays 5 after clearing stage 3, so a clear never lowers progress.
		Assert.Equal("5", SavedPref("USER_MAX_STAGE"));
	}

	[Fact]
	public void ClearingTheLastStageUnlocksNothingAndNextWrapsToOne()
	{
		Unlock(40);
		// One pager step reaches button 40, so stages 21 to 40 share the second page.
		Do("tap StartButton", "wait 0.5", "tap SELECT_PAGER_NEXT", "wait 0.3", "tap SP_SelectButton40", "wait 1");
		Trace();
		Do("wait 1.5");
		Assert.True(Active("ResultClear"));
		// Clearing the last stage leaves the maximum at 40, since there is no stage 41 to unlock.
		Assert.Equal(40, Data.USER_MAX_STAGE);
		Do("tap SP_RESULT_NEXT", "wait 1");
		// Next after stage 40 wraps to stage 1, whose grid has three points.
		Assert.Equal(1, Data.USER_SELECTED_STAGE);
		Assert.Equal(3, GameObject.Find("Points").transform.childCount);
	}

	[Fact]
	public void LettingGoPullsTheLooseLineBackAndFreesALoneStart()
	{
		Boot();
		StartStage(1);
		// Pressing and releasing on a point without moving lights nothing and returns point 1 to
		// its base sprite.
		Do(At("down", 1), "up", "wait 0.5");
		Assert.Equal(0, LightLines);
		Assert.Equal("grid_base", PointSprite(1));
		Trace(1);
		// Releasing over an empty spot first shows the loose line as a second lit line; within 0.5
		// s it retracts, leaving the one valid segment and point 2 active.
		Do("move 540 300", "up");
		Assert.Equal(2, LightLines);
		Do("wait 0.5");
		Assert.Equal(1, LightLines);
		Assert.Equal("grid_active", PointSprite(2));
	}

	[Fact]
	public void UndoTakesBackTheLastSegmentWithFallingPitch()
	{
		Unlock(5);
		StartStage(5);
		Trace(3);
		// The first Undo comes after release; each undo lowers the undo sound's pitch, from 1.09
		// to 1.06 here.
		Do("up", "wait 0.5", "tap Undo");
		Assert.Equal(1.09f, Source("SE_0002").pitch, 3);
		Assert.Equal(3, LightLines);
		Do("wait 0.5", "tap Undo", "wait 0.5");
		Assert.Equal(1.06f, Source("SE_0002").pitch, 3);
		Assert.Equal(1, LightLines);
		// With one line left, Route[1] is the active point, so the path is cut back to its second
		// point.
		Assert.Equal("grid_active", PointSprite(Route[1]));
	}

	[Fact]
	public void UndoAndResetWaitForTheFingerResetForTheShrinkAndBothStopAtTheEnd()
	{
		Unlock(5);
		StartStage(5);
		Trace(3);
		// Undo and Reset tapped while the finger is still down are ignored, and all four lines
		// stay lit.
		Do("tap Undo", "tap Reset");
		Assert.Equal(4, LightLines);
		// Reset tapped right after release, while the loose line is still retracting, does
		// nothing; three lines remain, and a later Reset clears them all.
		Do("up", "tap Reset", "wait 0.5");
		Assert.Equal(3, LightLines);
		Do("tap Reset");
		Assert.Equal(0, LightLines);
		Trace();
		// After a full trace neither button changes anything: all Route.Length - 1 segments stay
		// lit.
		Do("tap Undo", "tap Reset", "wait 0.5");
		Assert.Equal(Route.Length - 1, LightLines);
	}

	[Fact]
	public void GivingUpShowsTheFailResultButNotMidDrag()
	{
		BootServed();
		StartStage(1);
		Trace(1);
		// Giving up during a drag is ignored; even 1.5 s later no result shows.
		Do("tap GiveUp", "wait 1.5");
		Assert.False(Active("ResultRoot"));
		// After release, the fail result appears between 0.9 s and 1.1 s, like a clear.
		Do("up", "tap GiveUp", "wait 0.9");
		Assert.False(Active("ResultRoot"));
		Do("wait 0.2");
		Assert.True(Active("ResultFail"));
		Assert.False(Active("ResultClear"));
		// A give-up unlocks nothing: the maximum stays 0.
		Assert.Equal(0, Data.USER_MAX_STAGE);
		Assert.Equal(1, PrintedCount(Interstitial));
	}

	[Fact]
	public void PauseMenuMutesShowsPauseAdsAndResumesOrLeaves()
	{
		BootServed();
		StartStage(1);
		// A pause and resume opens the in-game menu with a rectangle ad and sets the game BGM
		// volume to 0.
		Do("pause", "resume");
		Assert.True(Active("HelpRoot_InGameMenu"));
		Assert.Contains("i-mobile MEDIUM_RECTANGLE", Host.Show());
		Assert.Equal(0f, Source("BGM_0002").volume);
		Do("tap SP_INGAME_PAUSE_MENU_CLOSE", "wait 0.1");
		Assert.False(Active("HelpRoot_InGameMenu"));
		// Closing the menu restores volume 1 and removes the rectangle ad.
		Assert.Equal(1f, Source("BGM_0002").volume);
		Assert.DoesNotContain("i-mobile MEDIUM_RECTANGLE", Host.Show());
		Do("tap InGamePause");
		Assert.True(Active("HelpRoot_InGameMenu"));
		Do("tap SP_INGAME_PAUSE_MENU_TITLE_BACK", "wait 1");
		Assert.True(Active("TitleRoot"));
		Assert.Equal(1, PrintedCount(Interstitial));
	}

	[Fact]
	public void ResultButtonsRetryGoOnSelectOrLeave()
	{
		BootServed();
		StartStage(1);
		Trace();
		Do("wait 1.5", "tap SP_RESULT_RETRY", "wait 1");
		Assert.True(Printed("analytics: event ゲーム開始 / ステージ1 / リトライ"));
		Assert.Equal(0, LightLines);
		Trace();
		Do("wait 1.5", "tap SP_RESULT_NEXT", "wait 1");
		Assert.True(Printed("analytics: event ゲーム開始 / ステージ2 / 次へ"));
		Assert.Equal(Ints(DataManager.StageDB.GetConfig("2").Root), Route);
		Do("tap GiveUp", "wait 1.5");
		// After a give-up the result offers Retry but hides Next.
		Assert.True(Active("SP_RESULT_RETRY"));
		Assert.False(Active("SP_RESULT_NEXT"));
		Do("tap SP_RESULT_STAGE_SELECT", "wait 1");
		Assert.True(Active("SelectRoot"));
		Do("tap SP_SelectButton2", "wait 1", "tap GiveUp", "wait 1.5");
		// Clearing printed lines first means the final check sees only output from this return to
		// the title.
		EngineHost.Printed.Clear();
		Do("tap SP_RESULT_BACK", "wait 1");
		Assert.True(Active("TitleRoot"));
		Assert.True(Printed(Interstitial));
	}

	[Fact]
	public void ResultWallAndSharesOpenTheirPages()
	{
		BootServed(SystemLanguage.English);
		StartStage(1);
		Trace();
		Do("wait 1.5");
		// The English clear shows the other network's interstitial; the back panel stays up
		// through the wall ad and goes away only when that ad closes.
		Assert.True(Printed("adfurikun interstitial ad shown"));
		Assert.True(Active("AdBackPanel"));
		Do("adclose", "tap SP_RESULT_WALL");
		Assert.True(Printed("adfurikun wall ad shown"));
		Assert.True(Active("AdBackPanel"));
		Do("adclose");
		Assert.False(Active("AdBackPanel"));
		Do("tap SP_RESULT_SHAREDIALOG_INIT");
		Assert.True(Active("ShareDialog"));
		// The share buttons each print their page, and tapping the dialog button closes the share
		// dialog.
		Do("tap SP_RESULT_LINE", "tap SP_RESULT_TWITTER", "tap SP_RESULT_SHAREDIALOG");
		Assert.False(Active("ShareDialog"));
		Assert.True(Printed("open url: http://line.naver.jp/R/msg/text/?I+am+playing+One+Stroke+Puzzle.+Come+and+play+too!"));
		Assert.True(Printed("open url: http://twitter.com/intent/tweet?text=I+reached+stage+2+in+One+Stroke+Puzzle!"));
	}

	[Fact]
	public void TouchEffectsComeAndGoTheFaderFadesAndTheBackgroundFillsTheScreen()
	{
		Boot();
		SpriteRenderer fader = GameObject.Find("Fader").GetComponent<SpriteRenderer>();
		Do("tap StartButton", "wait 0.5", "tap SP_SelectButton1", "wait 0.45");
		// About half a second into the start the fader is still mostly opaque, and it is fully
		// transparent once the help has closed.
		Assert.True(fader.color.a > 0.8f);
		Do("wait 1", "tap SP_INGAME_START_HELP_CLOSE");
		Assert.Equal(0f, fader.color.a);
		// The background is sized to a 1080 by 1920 screen.
		Assert.Equal(new Vector2(1080, 1920), ((RectTransform)GameObject.Find("GameBG").transform).sizeDelta);
		Do(At("down", 1), "wait 0.4");
		// Touch effects are spawned under EffectRoot(Clone) while pressed, and every one is gone 1
		// s after release.
		Transform effects = GameObject.Find("EffectRoot(Clone)").transform;
		Assert.Contains(effects.Cast<Transform>(), t => t.name == "TouchEffect(Clone)");
		Do("up", "wait 1");
		Assert.Equal(0, effects.childCount);
	}

	[Fact]
	public void SpriteEffectWithoutDeleteTimeStaysAndEndsAtItsEndScale()
	{
		Boot();
		GameObject effect = new GameObject("Effect");
		GameObject sprite = new GameObject("Sprite");
		sprite.transform.SetParent(effect.transform);
		sprite.AddComponent<SpriteRenderer>();
		SpriteEffect se = effect.AddComponent<SpriteEffect>();
		// Sets the effect's fields by name, scaling from 0.5 to 1, and leaves the delete time
		// unset.
		foreach (var f in new (string, object)[] { ("isScaleChange", true), ("StartScale", 0.5f), ("EndScale", 1f), ("spObj", sprite) })
			Scenes.Set(se, f.Item1, f.Item2);
		Do("wait 1");
		// Unity's overloaded == treats a destroyed object as null, so this checks that the effect
		// survived the wait.
		Assert.False(effect == null);
		// After 1 s both the effect and its child sprite sit at the end scale of 1.
		Assert.Equal(1f, effect.transform.localScale.x);
		Assert.Equal(1f, sprite.transform.localScale.x);
	}
}
