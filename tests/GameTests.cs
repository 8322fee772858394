/*
 * Drives the menu and the operating room through Host frames and checks saved progress in
 * PlayerPrefs, HUD texts, win and lose panels and scene changes. Menu builds scene 0 directly and
 * runs one frame, while the room tests go through Room, so each test starts from the state
 * EngineTest resets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest {
	/// <summary>
	/// Calls the first scene builder and runs one frame, so the menu has filled its buttons and
	/// texts before the asserts read them.
	/// </summary>
	static MenuManager Menu() {
		Host.scenes[0]();
		Host.Frame();
		return Scenes.menu;
	}

	/// <summary>
	/// A level's star image is the child named "Image" on its button. The level number is 1-based.
	/// </summary>
	static Image Stars(MenuManager menu, int level) => menu.btns[level - 1].transform.FindChild("Image").GetComponent<Image>();

	[Fact]
	public void FreshMenuOpensOnlyLevelOneAndSavesTheLocks() {
		var menu = Menu();
		// With nothing saved, only level 1 opens, and level 2's lock is written back as -1 under
		// lvlStar2.
		Assert.Equal(new[] { true, false }, menu.lvlOpen.Take(2));
		Assert.Equal(-1, PlayerPrefs.GetInt("lvlStar2"));
		Assert.Same(menu.stars[0], Stars(menu, 1).sprite);
		// With no record saved, level 1 is expected to show "00:30". The best time stays empty
		// until a lvlTimeRecord exists.
		Assert.Equal("Record: 00:30", menu.LvlRecordTime[0].text);
		Assert.Equal("", menu.LvlBestTime[0].text);
		Assert.Equal("", menu.LvlRecordTime[1].text);
		Assert.Same(menu.LockedLevel, menu.btns[1].GetComponent<Image>().sprite);
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 0.5f), menu.btns[1].transform.FindChild("Text").GetComponent<Text>().color);
	}

	[Fact]
	public void SavedProgressShowsStarsBestAndRecord() {
		// lvlStar1 = 2 picks stars[2], and lvlStar2 = 0 opens level 2 with no stars while level 3
		// stays locked. Best time is shown as m:ss (125 s → 2:05) and the record as mm:ss (75 s →
		// 01:15).
		PlayerPrefs.SetInt("lvlStar1", 2);
		PlayerPrefs.SetInt("lvlStar2", 0);
		PlayerPrefs.SetInt("lvlTimeRecord1", 125);
		PlayerPrefs.SetInt("record1", 75);
		var menu = Menu();
		Assert.Equal(new[] { true, true, false }, menu.lvlOpen.Take(3));
		Assert.Same(menu.stars[2], Stars(menu, 1).sprite);
		Assert.Equal("Best: 2:05", menu.LvlBestTime[0].text);
		Assert.Equal("Record: 01:15", menu.LvlRecordTime[0].text);
		Assert.Equal("Record: 00:35", menu.LvlRecordTime[1].text);
		Assert.NotSame(menu.LockedLevel, menu.btns[1].GetComponent<Image>().sprite);
	}

	[Fact]
	public void OpenLevelLoadsTheRoomAndLockedOneDoesNothing() {
		var menu = Menu();
		// Level 2 is locked here, so neither the frame nor the prefs change.
		menu.LoadGame(2);
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("levelCurrent"));
		Assert.False(menu.loadingText.activeSelf);
		// The loading text shows at once, but the scene switch lands only after the next frame.
		menu.LoadGame(1);
		Assert.True(menu.loadingText.activeSelf);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
		Assert.NotNull(GameObject.Find("GameManager"));
		Assert.Null(GameObject.Find("MenuManager"));
	}
}

public class GameManagerTests : EngineTest {
	[Fact]
	public void HudCountsTimeAndBloodAndRunningDryLoses() {
		PlayerPrefs.SetInt("record1", 42);
		var game = Room();
		Assert.Equal("Record: 00:42", game.RecordText.text);
		// The clock is expected at 02:05 after these 125 frames of 1.5 s, which is one counted
		// second per frame.
		for (int i = 0; i < 125; i++) Host.Frame(1.5f);
		Assert.Equal("Time: 02:05", game.gameTimeText.text);
		Assert.Equal("4875ml", game.bloodLevelText.text);
		// Adding 5000 to the drain of 1 shows as -5001 ml/sec. One more frame empties the blood,
		// which shows as 0ml rather than a negative value, and opens the lose panel.
		game.ChangeBloodLevelDelta(5000);
		Assert.Equal("-5001 ml/sec", game.bloodLevelDeltaText.text);
		Host.Frame(1.5f);
		Assert.Equal("0ml", game.bloodLevelText.text);
		Assert.True(game.panelLose.activeSelf);
		Assert.False(game.panelGame.activeSelf);
		// After the loss, a further second of frames leaves Time.time where it was.
		float time = Time.time;
		Host.Run(1);
		Assert.Equal(time, Time.time);
	}

	[Theory]
	[InlineData(4500, 3)]
	[InlineData(3000, 2)]
	[InlineData(100, 1)]
	public void WinGivesStarsByBloodLeftAndSavesProgress(float blood, int stars) {
		var game = Room(3);
		game.bloodLevel = blood;
		game.gameTime = 20;
		game.Win();
		Assert.Same(game.stars[stars - 1], game.starPanel.sprite);
		Assert.True(game.panelWin.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(stars, PlayerPrefs.GetInt("lvlStar3"));
		Assert.Equal(0, PlayerPrefs.GetInt("lvlStar4", -1));
		Assert.Equal(20, PlayerPrefs.GetInt("lvlTimeRecord3"));
		Assert.Equal(20, PlayerPrefs.GetInt("record3"));
	}

	[Fact]
	public void WorseWinKeepsTheBestStarsAndTimes() {
		PlayerPrefs.SetInt("lvlStar1", 3);
		PlayerPrefs.SetInt("lvlStar2", 2);
		PlayerPrefs.SetInt("lvlTimeRecord1", 10);
		PlayerPrefs.SetInt("record1", 10);
		var game = Room();
		game.bloodLevel = 100;
		game.gameTime = 30;
		game.Win();
		Assert.Equal(3, PlayerPrefs.GetInt("lvlStar1"));
		Assert.Equal(2, PlayerPrefs.GetInt("lvlStar2"));
		Assert.Equal(10, PlayerPrefs.GetInt("lvlTimeRecord1"));
		Assert.Equal(10, PlayerPrefs.GetInt("record1"));
	}

	[Fact]
	public void ButtonsPauseZoomRestartNextAndMenu() {
		var game = Room(2);
		// While paused, two seconds leave the clock at 00:00. After unpausing, 1.1 s reads as
		// 00:01.
		game.SetPause(true);
		Host.Run(2);
		Assert.Equal("Time: 00:00", game.gameTimeText.text);
		game.SetPause(false);
		Assert.True(game.gameIsPlay);
		Host.Run(1.1f);
		Assert.Equal("Time: 00:01", game.gameTimeText.text);

		float z = game.cam.transform.position.z;
		for (int i = 0; i < 4; i++) game.ZoomIn();
		Assert.Equal(15, game.cam.fieldOfView);
		// Compared to four decimals because the depth is summed from float steps.
		Assert.Equal(z - 0.4f, game.cam.transform.position.z, 4);
		for (int i = 0; i < 6; i++) game.ZoomOut();
		Assert.Equal(35, game.cam.fieldOfView);
		Assert.Equal(z + 0.4f, game.cam.transform.position.z, 4);

		// Restarting while paused yields a new GameManager with timeScale back at 1.
		game.SetPause(true);
		game.Restart();
		Host.Frame();
		Assert.NotSame(game, Scenes.game);
		Assert.Equal(1, Time.timeScale);
		// From level 2, NextLevel saves 3 and reloads the room. From level 10 it goes to the menu
		// scene instead.
		Scenes.game.NextLevel();
		Host.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
		Assert.Equal(1, Application.loadedLevel);
		PlayerPrefs.SetInt("levelCurrent", 10);
		Scenes.game.NextLevel();
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("MenuManager"));
	}
}
