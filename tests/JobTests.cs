// One test for each job of shared/JOBS.md, driving the example's scenes and commands.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share static state (Engine, Input, PlayerPrefs, GamePlayValues, Console), so the
/// assembly attribute runs them one at a time.
/// </summary>
public class JobTests {
	readonly StringWriter output = new StringWriter();

	public JobTests() {
		// xUnit builds a new instance for each test, so this constructor resets stored prefs and
		// the game's flags to a fresh state before each one; Engine is reset by Game.Start.
		PlayerPrefs.DeleteAll();
		GamePlayValues.isButtonsConrtol = GamePlayValues.isAccelerometerConrtol = false;
		GamePlayValues.isGamePaused = GamePlayValues.islevelCompleted = GamePlayValues.isLevelFailed = false;
		GamePlayValues.isSteeringConrtol = GamePlayValues.isMusicOn = true;
		// Console output is captured so that Run can return what the scripts and stubs printed.
		Console.SetOut(output);
	}

	string Run(params string[] lines) {
		// Each Run returns only what its own lines printed, because the captured text is cleared
		// first.
		output.GetStringBuilder().Clear();
		foreach (string line in lines) Game.Run(line);
		return output.ToString();
	}

	static int Count(string text, string part) {
		// Regex.Escape makes part match literally, so the count is of its plain occurrences.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	static GameObject Find(string name) {
		// First throws InvalidOperationException when no object of the loaded scene has that name.
		return Engine.objects.First(o => o.name == name);
	}

	static bool On(string name) {
		return Find(name).activeSelf;
	}

	static string TextOf(string name) {
		return Find(name).GetComponent<Text>().text;
	}

	static GameObject LevelIcon(int level, string child) {
		// The index follows the order in which Game.Build adds Level1 to Level5, and FindChild
		// looks only at direct children.
		return Find("levelsSelection").transform.GetChild(level - 1).FindChild(child).gameObject;
	}

	void Menu(string platform = "Android") {
		Game.Start(platform);
		// Three seconds, 90 frames, is when the splash hands over to the main menu.
		Run("wait 3");
	}

	void Level(int n, string platform = "Android") {
		// Raising the stored unlock count to at least n lets the level load while keeping a higher
		// stored value.
		PlayerPrefs.SetInt("unlockedLevels", Math.Max(n, PlayerPrefs.GetInt("unlockedLevels")));
		Menu(platform);
		// Play opens level selection, the level is chosen, then Next loads it.
		Run("click OnPlayClick", "click OnLevelClick " + n, "click OnNextClick");
	}

	/// <summary>
	/// Both the menu and a level have a soundImg object, so one helper serves both tests;
	/// MusicValue 1 means muted, with the image off and the listener paused.
	/// </summary>
	void SoundButtonFlipsMusicAndItsImage() {
		Run("click OnSoundClick");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicValue"));
		Assert.False(On("soundImg"));
		Assert.True(AudioListener.pause);
		Run("click OnSoundClick");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicValue"));
		Assert.True(On("soundImg"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void SplashLoadsNetworksThenTheMenuAfterThreeSeconds() {
		Game.Start("Android");
		Assert.Contains("AdsManager.loadNetworks", output.ToString());
		// 2.9 s is 87 frames and still shows the splash; 0.1 s more reaches 90 frames and the
		// menu.
		Run("wait 2.9");
		Assert.Equal("UISplashScreen", Engine.scene);
		Run("wait 0.1");
		Assert.Equal("UIMainMenu", Engine.scene);
	}

	[Fact]
	public void MenuStartShowsAnAdSetsAFirstScoreAndFollowsTheMusicSetting() {
		PlayerPrefs.SetInt("MusicValue", 1);
		Game.Start("Android");
		Assert.Contains("AdsManager.showHeyzapIntrestitial", Run("wait 3"));
		Assert.Equal(500, PlayerPrefs.GetInt("GameScore"));
		Assert.True(AudioListener.pause);
		// A stored score of 42 must survive the menu's start, while the first start above wrote
		// 500 where none was stored.
		PlayerPrefs.SetInt("GameScore", 42);
		PlayerPrefs.SetInt("MusicValue", 0);
		Menu();
		Assert.Equal(42, PlayerPrefs.GetInt("GameScore"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void MenuSoundButtonFlipsMusicAndItsImage() {
		Menu();
		SoundButtonFlipsMusicAndItsImage();
	}

	[Fact]
	public void ExitDialogAsksOnceAPressAndYesQuits() {
		Menu();
		// Five frames with Escape held count as one press, so the ad is shown once.
		Assert.Equal(1, Count(Run("key Escape 5"), "showHeyzapIntrestitial"));
		Assert.False(On("gamePanel"));
		Assert.True(On("exitPanel"));
		Run("click OnNoClick");
		Assert.True(On("gamePanel"));
		Assert.False(On("exitPanel"));
		Assert.Equal(1, Count(Run("click OnExitClick"), "showHeyzapIntrestitial"));
		Assert.True(On("exitPanel"));
		Assert.Contains("Quit", Run("click OnYesClick"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndTheStore() {
		Menu();
		Assert.Contains("scene UIMainMenu", Run("click OnRemoveAdsClick"));
		Assert.Contains("OpenURL market://search?q=pub:AldaRen", Run("click OnMoreGamesClick"));
		Run("click OnPlayClick");
		Assert.Equal("UILevelSelection", Engine.scene);
	}

	[Fact]
	public void LevelSelectionUnlocksTheFirstLevelAndShowsTheLocks() {
		// The stub's loaded flag is static and outlives a test, so it is cleared here for the
		// first Play to load an ad.
		AdsManager.showAdmobIntrestitial();
		Menu();
		string printed = Run("click OnPlayClick");
		Assert.Contains("AdNetwork_Unity.ShowUnityVideo", printed);
		Assert.Contains("AdsManager.loadAdmobIntrestitial", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(new[] { false, true, true, true, true }, Enumerable.Range(1, 5).Select(i => LevelIcon(i, "Lock").activeSelf));
		PlayerPrefs.SetInt("unlockedLevels", 3);
		// The first load left the flag set with no show since, and the test expects no second load
		// on returning.
		Assert.DoesNotContain("loadAdmobIntrestitial", Run("click OnBackClick", "click OnPlayClick"));
		Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(i => LevelIcon(i, "Lock").activeSelf));
	}

	[Fact]
	public void ChoosingALevelMovesTheHighlightAndLoadsOnlyUnlockedOnes() {
		PlayerPrefs.SetInt("unlockedLevels", 2);
		Menu();
		Run("click OnPlayClick", "click OnBackClick");
		Assert.Equal("UIMainMenu", Engine.scene);
		// Level 3 is above the stored unlock count of 2, so Next leaves the scene unchanged.
		Run("click OnPlayClick", "click OnLevelClick 3", "click OnNextClick");
		Assert.Equal("UILevelSelection", Engine.scene);
		Run("click OnLevelClick 2");
		Assert.True(LevelIcon(2, "Selected").activeSelf);
		Assert.False(LevelIcon(3, "Selected").activeSelf);
		// All three flags are set so the test can check that loading a level clears them.
		GamePlayValues.isLevelFailed = GamePlayValues.isGamePaused = GamePlayValues.islevelCompleted = true;
		Run("click OnNextClick");
		Assert.Equal("Level2", Engine.scene);
		Assert.False(GamePlayValues.isLevelFailed || GamePlayValues.isGamePaused || GamePlayValues.islevelCompleted);
	}

	[Fact]
	public void CrossPromotionIconsOpenTheirStorePages() {
		Menu();
		Run("click OnPlayClick");
		for (int i = 1; i <= 5; i++) Assert.Contains("OpenURL market://details?id=", Run("click OnImageClicked " + i));
		// Only icons 1 to 5 have store pages, so 6 opens nothing.
		Assert.DoesNotContain("OpenURL", Run("click OnImageClicked 6"));
	}

	[Fact]
	public void LevelIntroClosesAndStartsTheTimerAndControls() {
		PlayerPrefs.SetInt("GameScore", 700);
		Level(1);
		Assert.Equal("700", TextOf("scoreText"));
		Run("click PanelCrossDown");
		Assert.False(On("StatementPanel"));
		Assert.True(new[] { "timerText", "timeController", "RaceBtn", "BrakeBtn", "Steering" }.All(On));
		Run("wait 1.1");
		Assert.Equal("0 : 59", TextOf("timerText"));
	}

	[Fact]
	public void CountdownToZeroFailsTheLevelAndStopsTime() {
		Level(1);
		// 30.1 s of countdown from one minute shows "0 : 30"; 31 s more passes zero, and the
		// failed level stops game time.
		Run("click PanelCrossDown", "wait 30.1");
		Assert.Equal("0 : 30", TextOf("timerText"));
		Run("wait 31");
		Assert.Equal("0 : 0", TextOf("timerText"));
		Assert.False(On("timerText"));
		Assert.True(On("levelFailed"));
		Assert.Equal("500", TextOf("failedScoreText"));
		Assert.Equal(0, Time.timeScale);
		// The Canvas component is disabled, separately from its GameObject's active flag.
		Assert.False(Find("Canvas").GetComponent<Canvas>().enabled);
	}

	[Fact]
	public void CountUpTimerCarriesAMinuteAfterFiftyNineSeconds() {
		Level(5);
		Run("click PanelCrossDown", "wait 1.1");
		Assert.Equal("0 : 1", TextOf("timerText"));
		// The count-up timer shows seconds without padding and, after 59, carries to "1 : 0".
		Run("wait 58");
		Assert.Equal("0 : 59", TextOf("timerText"));
		Run("wait 1");
		Assert.Equal("1 : 0", TextOf("timerText"));
	}

	[Fact]
	public void PauseFreezesTheTimerAndResumeRestoresPlay() {
		Level(1);
		// Two seconds of play then five paused: game time stands still while paused, so the timer
		// stays at "0 : 58".
		Assert.Contains("AdsManager.showAdmobIntrestitial", Run("click PanelCrossDown", "wait 2", "click OnPauseClick", "wait 5"));
		Assert.True(On("gamePaused"));
		Assert.False(On("gamePlay"));
		Assert.Equal("500", TextOf("pausedScoreText"));
		Assert.Equal("0 : 58", TextOf("timerText"));
		Run("click OnResumeClick", "wait 1");
		Assert.False(On("gamePaused"));
		Assert.True(On("gamePlay"));
		Assert.True(Find("Canvas").GetComponent<Canvas>().enabled);
		// After resuming, one more second moves the countdown to "0 : 57".
		Assert.Equal("0 : 57", TextOf("timerText"));
	}

	[Fact]
	public void CompletingALevelUnlocksAndLoadsTheNextAndLevelFiveLeadsToThree() {
		PlayerPrefs.SetInt("unlockedLevels", 4);
		// With four levels unlocked, finishing level 2 leaves the count at 4 and stores 3 as the
		// next level; finishing level 3 also leaves 4.
		Level(2);
		Run("finish");
		Assert.True(On("levelCompleted"));
		Assert.Equal("500", TextOf("completedScoreText"));
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelNumber"));
		Run("click OnNextClick");
		Assert.Equal("Level3", Engine.scene);
		Run("finish");
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevels"));
		Level(5);
		Run("finish");
		// Finishing level 5 stores 6, and Next from it goes to Level3.
		Assert.Equal(6, PlayerPrefs.GetInt("unlockedLevels"));
		Run("click OnNextClick");
		Assert.Equal("Level3", Engine.scene);
	}

	[Fact]
	public void RestartReloadsTheSameLevelFromItsIntro() {
		Level(2);
		// 61 seconds outlasts the one-minute countdown, so the level fails before the restart.
		Run("click PanelCrossDown", "wait 61");
		Assert.True(On("levelFailed"));
		Assert.Contains("scene Level2", Run("click OnRestartClick"));
		Assert.True(On("StatementPanel"));
		Assert.False(GamePlayValues.isLevelFailed);
		Assert.Equal(1, Time.timeScale);
		Run("click OnPauseClick", "click OnRestartClick");
		Assert.Equal("Level2", Engine.scene);
		Assert.False(GamePlayValues.isGamePaused);
		Assert.False(On("gamePaused"));
	}

	[Fact]
	public void MenuButtonLeavesTheLevel() {
		Level(1);
		Run("click OnPauseClick", "click OnMenuClick");
		Assert.Equal("UIMainMenu", Engine.scene);
		Assert.False(GamePlayValues.isGamePaused);
	}

	[Fact]
	public void ControlChoiceSetsExactlyOneFlag() {
		Level(1);
		Run("click OnButtonControlClick");
		Assert.Equal(new[] { true, false, false }, new[] { GamePlayValues.isButtonsConrtol, GamePlayValues.isSteeringConrtol, GamePlayValues.isAccelerometerConrtol });
		Run("click OnAccelerometerControlClick");
		Assert.Equal(new[] { false, false, true }, new[] { GamePlayValues.isButtonsConrtol, GamePlayValues.isSteeringConrtol, GamePlayValues.isAccelerometerConrtol });
		Run("click OnSteeringControlClick");
		Assert.Equal(new[] { false, true, false }, new[] { GamePlayValues.isButtonsConrtol, GamePlayValues.isSteeringConrtol, GamePlayValues.isAccelerometerConrtol });
	}

	[Fact]
	public void CameraButtonGoesThroughFiveViewsAndWraps() {
		Level(1);
		VehicleCamera vc = Find("VehicleCamera").GetComponent<VehicleCamera>();
		// Six clicks: the first five give five different views and the sixth repeats the first;
		// the level starts at angle 17.3, as Game.BuildLevel sets it.
		float[][] views = { new[] { 6.5f, 1.14f, 52.01f, 0 }, new[] { 7.2f, 1.65f, 16.43f, 180 }, new[] { 5.58f, 0.54f, 12.78f, 90 }, new[] { 5.58f, 0.54f, 12.78f, -90 }, new[] { 6.5f, 1.14f, 17.3f, 0 }, new[] { 6.5f, 1.14f, 52.01f, 0 } };
		foreach (float[] view in views) {
			Run("click OnCameraClick");
			Assert.Equal(view, new[] { vc.distance, vc.height, vc.Angle, vc.yRotation });
		}
	}

	[Fact]
	public void LevelSoundButtonFlipsMusicAndItsImage() {
		Level(1);
		SoundButtonFlipsMusicAndItsImage();
	}

	[Fact]
	public void TouchTurnsTheWheelWhichSpringsBackAfterRelease() {
		Level(1);
		// The touch starts at (180, 90) on the 800 by 500 screen and drags through four more
		// points, which must turn the wheel; GUI.drawn[0] is the first texture drawn in the last
		// frame.
		Run("click PanelCrossDown", "touch Began 180 90", "touch Moved 170 60", "touch Moved 150 40", "touch Moved 120 30", "touch Moved 100 35");
		Assert.InRange(VehicleControl.steerAmount, 0.1f, 1);
		Assert.DoesNotContain("rotated 0 ", GUI.drawn[0]);
		Run("touch Ended 100 35");
		// In the release frame the wheel is still drawn at the angle it last reached.
		Assert.Contains("rotated 45.03", GUI.drawn[0]);
		// After 30 frames with no touch, steering is back to 0 and the wheel is drawn unrotated.
		Run("wait 1");
		Assert.Equal(0, VehicleControl.steerAmount);
		Assert.Contains("rotated 0 ", GUI.drawn[0]);
		// A drag at the far side of the screen leaves the wheel unturned.
		Run("touch Began 700 400", "touch Moved 650 450", "touch Moved 600 400", "touch Ended 600 400");
		Assert.Contains("rotated 0 ", GUI.drawn[0]);
	}

	[Fact]
	public void EditorArrowsAndMouseTurnTheWheelWithinItsLimit() {
		Level(1, "WindowsEditor");
		Run("click PanelCrossDown");
		// Thirty frames of full right axis reach full steering and the wheel's 180-degree limit.
		for (int i = 0; i < 30; i++) Run("axis 1");
		Assert.Equal(1, VehicleControl.steerAmount);
		Assert.Contains("rotated 180 ", GUI.drawn[0]);
		// In the editor a mouse drag turns the wheel the other way, to about -90 degrees.
		Run("wait 1", "touch Began 120 170", "touch Moved 60 150", "touch Moved 40 90", "touch Moved 60 30");
		Assert.Contains("rotated -89.99", GUI.drawn[0]);
	}

	[Fact]
	public void LevelMoreGamesOpensTheStoreSearch() {
		Level(1);
		Assert.Contains("OpenURL market://search?q=pub:AldaRen", Run("click OnMoreGamesClick"));
	}
}
