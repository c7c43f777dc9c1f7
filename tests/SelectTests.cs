/*
 * Exercises the stage select screen: opening it from the title, paging through stages, which
 * buttons show as open or locked and which accept clicks, and starting or leaving from it. Paging
 * is checked by where a button's anchoredPosition3D.x ends up after the 0.3 s slide, and by which
 * pager arrows are active.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests : GameTest
{
	static float X(string name) { return ((RectTransform)GameObject.Find(name).transform).anchoredPosition3D.x; }

	/// <summary>
	/// Reads Button.interactable, which tells buttons on the shown page from those paged away.
	/// </summary>
	static bool Clickable(string name) { return GameObject.Find(name).GetComponent<Button>().interactable; }

	[Fact]
	public void StartButtonOpensTheSelectScreen()
	{
		BootServed();
		Do("tap StartButton", "wait 0.5");
		Assert.True(Active("SelectRoot"));
		Assert.False(Active("TitleRoot"));
		Assert.Equal("stage_open_jp", SpriteOf("SP_SelectButton1"));
		Assert.Equal("num_1", SpriteOf("SP_SelectButton1/NUM_001"));
		Assert.Equal("stage_locked", SpriteOf("SP_SelectButton2"));
		Assert.False(Active("SP_SelectButton2/NUM_001"));
		Assert.True(Active("SELECT_PAGER_NEXT"));
		Assert.False(Active("SELECT_PAGER_BACK"));
		Assert.False(Active("TopBanner"));
		Assert.Contains("i-mobile ICON sid=IM-ICON (CENTER, BOTTOM)", Host.Show());
	}

	[Fact]
	public void PagerSlidesAPageAndOnlyOnScreenButtonsClick()
	{
		Boot();
		Do("tap StartButton", "wait 0.5", "tap SELECT_PAGER_NEXT", "tap SELECT_PAGER_NEXT", "wait 0.3");
		// Two quick taps move only one page of 536: button 1 ends at -124 - 536, and button 21
		// takes its place at -124.
		Assert.Equal(-124f - 536f, X("SP_SelectButton1"));
		Assert.Equal(-124f, X("SP_SelectButton21"));
		Assert.False(Clickable("SP_SelectButton1"));
		Assert.True(Clickable("SP_SelectButton21"));
		// With 40 stages there are two pages, so Next is hidden on the second page and Back is
		// shown.
		Assert.False(Active("SELECT_PAGER_NEXT"));
		Assert.True(Active("SELECT_PAGER_BACK"));
		Do("tap SELECT_PAGER_BACK", "wait 0.3");
		Assert.Equal(-124f, X("SP_SelectButton1"));
		Assert.True(Clickable("SP_SelectButton1"));
		Assert.False(Active("SELECT_PAGER_BACK"));
	}

	[Fact]
	public void APartlyFilledLastPageCanBePagedTo()
	{
		// A DataBase with 30 stages, found before the shipped one.
		string dir = Path.Combine(Application.dataPath, "0");
		// The folder "0" is deleted in finally, so a failing assertion does not leave the 30-stage
		// file behind for later tests.
		Directory.CreateDirectory(Path.Combine(dir, "Resources", "text"));
		try {
			string shipped = File.ReadAllText(Path.Combine(Application.dataPath, "GameBase", "Resources", "text", "DataBase.txt"));
			// Only the MAX_STAGE row changes, from 40 to 30; matching the leading newline limits
			// the replacement to a row that starts a line.
			File.WriteAllText(Path.Combine(dir, "Resources", "text", "DataBase.txt"), shipped.Replace("\nMAX_STAGE,40", "\nMAX_STAGE,30"));
			Boot();
			Do("tap StartButton", "wait 0.5");
			Assert.Equal(30, Data.MAX_STAGE);
			Assert.True(Active("SELECT_PAGER_NEXT"));
			Do("tap SELECT_PAGER_NEXT", "wait 0.3");
			// Stages 21 to 30 fill only half of page two, yet the page can be reached and is the
			// last one.
			Assert.Equal(-124f, X("SP_SelectButton21"));
			Assert.False(Active("SELECT_PAGER_NEXT"));
		} finally {
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void BackToTitleShowsAnInterstitialButNotWhileSliding()
	{
		Boot();
		// Back tapped while the page is still sliding is ignored, so the select screen stays.
		Do("tap StartButton", "wait 0.5", "tap SELECT_PAGER_NEXT", "tap SP_SELECT_BACK");
		Assert.True(Active("SelectRoot"));
		Do("wait 0.3", "tap SP_SELECT_BACK", "wait 0.5");
		Assert.True(Active("TitleRoot"));
		Assert.False(Active("SelectRoot"));
		Assert.True(Printed("i-mobile full-screen ad: IM-INTERSTITIAL"));
	}

	[Fact]
	public void LockedStageDoesNothingAndAnUnlockedOneStarts()
	{
		Boot();
		// A locked stage neither starts the game nor sends a start event.
		Do("tap StartButton", "wait 0.5", "tap SP_SelectButton2", "wait 1");
		Assert.True(Active("SelectRoot"));
		Assert.False(Printed("ゲーム開始"));
		Do("tap SP_SelectButton1", "wait 1");
		Assert.True(Active("GameRoot"));
		Assert.Equal(1, Data.USER_SELECTED_STAGE);
		Assert.True(Printed("analytics: event ゲーム開始 / ステージ1 / 選択"));
	}

	[Fact]
	public void UnlockedStageOnTheSecondPageIsReachable()
	{
		Boot();
		Data.setUSER_MAX_STAGE(21);
		Boot(SystemLanguage.English);
		Do("tap StartButton", "wait 0.5");
		Assert.Equal("stage_open_en", SpriteOf("SP_SelectButton21"));
		Assert.Equal("stage_locked", SpriteOf("SP_SelectButton22"));
		// Button 21 is open but cannot be clicked until its page is on screen.
		Assert.False(Clickable("SP_SelectButton21"));
		Do("tap SELECT_PAGER_NEXT", "wait 0.3", "tap SP_SelectButton21", "wait 1");
		Assert.Equal(21, Data.USER_SELECTED_STAGE);
		// Stage 21 shows 1 in the ones place and 2 in the tens place.
		Assert.Equal("num_1", SpriteOf("StageView/NUM_001"));
		Assert.Equal("num_2", SpriteOf("StageView/NUM_010"));
	}
}
