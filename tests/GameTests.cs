using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: these run one after another, in this one class.
public class GameTests
{
	/// <summary>
	/// On a missing or inactive object Find gives null, and Label or Shown then throw, failing the
	/// test.
	/// </summary>
	static GameObject Find (string name) { return GameObject.Find(name); }
	static string Label (string name) { return Find(name).GetComponent<UILabel>().text; }
	static bool Shown (string panel) { return Find(panel).GetComponent<UIPanel>().enabled; }
	/// <summary>
	/// Enabled flags of the colliders on the object and its live descendants, in creation order.
	/// </summary>
	static bool[] Colliders (string name) { return Find(name).GetComponentsInChildren<Collider>().Select(c => c.enabled).ToArray(); }

	// Starts a level and clicks through its briefing, then lets the timer start.
	static GameController Play (int level)
	{
		Program.Start(level);
		Assert.True(Program.Click("StartLevel"));
		// Fifteen frames; the start test puts the timer's start between 0.4 s and 0.6 s after the
		// click.
		Program.Wait(0.5f);
		return GameController.Instance;
	}

	static void Kill (int kills)
	{
		for (int i = 0; i < kills; i++)
			GameController.Instance.IncrementKills();
		Program.Wait(1);
	}

	[Fact]
	public void SplashLoadsMenuAndKeepsLoadingManager ()
	{
		Program.Start(0);
		// Start's two frames plus 72 leave Splash showing; six more bring the menu.
		Program.Wait(2.4f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Program.Wait(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(Find("Loading_Manager"));
	}

	[Fact]
	public void LoaderLoadsLevel1 ()
	{
		Program.Start(14);
		Program.Wait(0.2f);
		Assert.Equal("Level_1", Application.loadedLevelName);
	}

	[Fact]
	public void CountdownShowsSecondsThenLoadingScreenThenLevel2 ()
	{
		Program.Start(15);
		Assert.Equal("Loading Next Level after : 2 seconds", Find("Countdown").GetComponent<Text>().text);
		Program.Wait(3.5f);
		// LoadingScreen is found only while active, so this catches the delayed load midway.
		Assert.NotNull(Find("LoadingScreen"));
		Program.Wait(0.6f);
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.Null(Find("LoadingScreen"));
	}

	[Fact]
	public void MenuSwapsPanelsAndLevelMenuButtonLoadsMenu ()
	{
		Program.Start(13);
		// Menu() builds Level1's collider enabled; the test expects it off once the scene has
		// started.
		Assert.Equal(new[] { false }, Colliders("LevelSelect"));
		Assert.True(Program.Click("LoadMenu"));
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("LevelSelect"));
		Assert.Equal(new[] { true }, Colliders("MainMenu"));

		Program.Start(1);
		// This LoadMenu lies under the hidden LevelWinGUI, yet takes the click.
		Assert.True(Program.Click("LoadMenu"));
		Program.Wait(0.6f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void BriefingDescribesTheTarget ()
	{
		Program.Start(1);
		Assert.Equal("Destroy 5 drones as fast as you can", Label("ObjectiveLabel"));
		Assert.Equal("Drone", Label("AnimalNameLabel"));
		Assert.Equal("Objective:  Drone", Label("ObjectiveTitle"));

		Program.Start(16);
		Assert.Equal("Endless Mode", Label("ObjectiveTitle"));
		Assert.Equal("Destroy fishes endlessly. as fast as you can", Label("ObjectiveLabel"));
	}

	[Fact]
	public void StartSwitchesViewsAndTimerWaitsHalfASecond ()
	{
		Program.Start(7);
		// GunControls is expected inactive even before the briefing is clicked away.
		Assert.Null(Find("GunControls"));
		Assert.True(Program.Click("StartLevel"));
		Assert.Null(Find("PreLevelGUI"));
		Assert.True(Find("FPSCamera").GetComponent<Camera>().enabled);
		Assert.False(Find("ObjectiveCamera").GetComponent<Camera>().enabled);
		Assert.True(Shown("TimerPanel"));
		Assert.NotNull(Find("GunListing"));
		Program.Wait(0.4f);
		Assert.Equal(60, GameController.Instance.timer);
		Program.Wait(0.2f);
		Assert.True(GameController.Instance.timer < 60);
		Assert.Equal("Time: 60", Label("TimerLabel"));
		Assert.Equal("7", Label("LevelLabel"));
	}

	[Fact]
	public void WinPaysCoinsUnlocksAndClosesTheLoseScreen ()
	{
		GameController game = Play(2);
		int coins = PlayerPrefs.GetInt(DHConstants.PREF_COINS, 0);
		// PlayerPrefs outlive each test, so the unlock key is cleared first.
		PlayerPrefs.SetInt("LOCK_2", 0);
		Gun gun = Find("Player").GetComponent<GunHanddle>().CurrentGun;
		gun.Zooming = true;
		Kill(5);
		// Rounded seconds left times 5 kills times 2; 58 s left would give 580 coins.
		int pay = (int)Math.Round(game.timer) * 5 * 2;
		Assert.True(game.win);
		Assert.True(Shown("LevelWinGUI"));
		Assert.Equal(coins + pay, PlayerPrefs.GetInt(DHConstants.PREF_COINS, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("LOCK_2", 0));
		Assert.Equal(Math.Round(game.timer) + " seconds left, 5 drones down: " + pay + " coins", Label("LevelWinDescription"));
		Assert.Equal(new[] { false }, Colliders("LevelLoseGUI"));
		Assert.False(gun.Zooming);
	}

	[Fact]
	public void TargetReachedInTheLastSecondsStillWins ()
	{
		GameController game = Play(3);
		// Half a second left, and Kill then waits a full second past it: the fifth kill must still
		// count as a win.
		game.timer = 0.5f;
		Kill(5);
		Assert.True(game.win);
		Assert.False(game.lose);
	}

	[Fact]
	public void TimeUpLosesAndRetryReloadsTheLevel ()
	{
		GameController game = Play(4);
		Program.Wait(60);
		Assert.True(game.lose);
		Assert.True(Shown("LevelLoseGUI"));
		Assert.Equal(new[] { false, false }, Colliders("LevelWinGUI"));
		Assert.True(Program.Click("RetryLevel"));
		Program.Wait(0.6f);
		Assert.Equal("Level_4", Application.loadedLevelName);
		Assert.NotNull(Find("PreLevelGUI"));
	}

	[Fact]
	public void AfterRetryTheWinActsOnTheNewScene ()
	{
		GameController old = Play(5);
		// RetryLevel works here without a loss, since its hidden panel does not block clicks.
		Assert.True(Program.Click("RetryLevel"));
		Program.Wait(0.6f);
		Assert.NotSame(old, GameController.Instance);
		Assert.True(Program.Click("StartLevel"));
		Program.Wait(0.5f);
		Kill(5);
		Assert.True(GameController.Instance.win);
		Assert.Null(Find("GunControls"));
	}

	[Fact]
	public void NextLevelLoadsTheNextUpTo12 ()
	{
		Program.Start(3);
		Assert.True(Program.Click("NextLevel"));
		Program.Wait(0.6f);
		Assert.Equal("Level_4", Application.loadedLevelName);

		Program.Start(12);
		GameController game = GameController.Instance;
		Assert.True(Program.Click("NextLevel"));
		Program.Wait(0.6f);
		// Level 12 is the last numbered level, so NextLevel is expected to leave the scene loaded.
		Assert.Same(game, GameController.Instance);
	}

	[Fact]
	public void EndlessCountsPointsAndNeverEnds ()
	{
		GameController game = Play(16);
		Kill(5);
		Assert.Equal("Points: 5", Label("TimerLabel"));
		Program.Wait(60);
		Assert.False(game.win || game.lose);
	}

	[Fact]
	public void HelperScalesAndPlacesTheGui ()
	{
		Matrix4x4 before = GUI.matrix;
		// Screen.width and height are 1920 and 1080, so a 960 by 540 design scales by 2 on each
		// axis.
		Helper.ResizeGUI(960, 540);
		Assert.Equal(2, Helper.resizeRatio.x);
		Assert.Equal(2, Helper.resizeRatio.y);
		Assert.Equal(2, GUI.matrix.m00);
		Assert.Equal(2, GUI.matrix.m11);
		Assert.Equal(380, Helper.CenterRect(200, 100).x);
		Assert.Equal(220, Helper.CenterRect(200, 100).y);
		Assert.Equal(490, Helper.OffsetRect(10, 20, 200, 100).x);
		Assert.Equal(290, Helper.OffsetRect(10, 20, 200, 100).y);
		Helper.ResetGUI();
		Assert.Equal(before, GUI.matrix);

		Helper.Setup();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

		Program.Start(13);
		Helper.ShowRotator(1, 2, 3, 4);
		GameRotator rotator = Find("GameRotator").GetComponent<GameRotator>();
		Assert.True(rotator.showing);
		Assert.Equal(new Rect(1, 2, 3, 4), rotator.area);
	}
}
