/*
 * Tests that drive the example by sending the lines a user would type to Example.Run, then check
 * the resulting scene objects, PlayerPrefs, Application and Time fields, and the console output.
 * The constructor resets the static engine state, captures Console output and calls Example.Start,
 * so each test begins on the main menu with default settings. Dispose restores the console.
 * Objects are found by name in SceneManager.objects. OpenLevel and Park are shared helpers that
 * walk the menus to a level and finish its parking run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// The engine's state is static, so no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/jobs.md, then the rules that the jobs rest on, each driven through
/// the example's scenes and command runner with the lines that a user types.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// Collects everything the example writes during one test, and Said counts lines in it; xUnit
	/// creates a new instance for each test, so the buffer starts empty every time.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Keeps the real console writer so Dispose can put it back after the capture.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public JobTests()
	{
		// The reset happens before Example.Start, so the menu reads default prefs; J1 relies on
		// this to see volume 1 and the steering controls right after construction.
		PlayerPrefs.DeleteAll();
		Rotation.isPaused = false;
		MyCar.isGameOver = false;
		Crash.isGameOver = false;
		Time.timeScale = 1;
		Application.quitRequested = false;
		AudioListener.volume = 1;
		// Output is redirected before Start, so the interstitial line that Start writes is
		// captured; J1 expects exactly one.
		Console.SetOut(output);
		Example.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			// Lines run in the order given, and each one sees the state left by the one before.
			Example.Run(line);
		}
	}

	static GameObject Object(string name)
	{
		// First throws when no object has the name, so a missing object fails the test; if several
		// objects share a name, the earliest in the list is used.
		return SceneManager.objects.First(o => o.name == name);
	}

	static bool Shown(string name)
	{
		// activeSelf is the object's own flag; a parent being hidden does not change it.
		return Object(name).activeSelf;
	}

	static string TextOf(string name)
	{
		return Object(name).GetComponent<Text>().text;
	}

	static string SpriteOf(string name)
	{
		return Object(name).GetComponent<Image>().sprite.name;
	}

	static WheelCollider Wheel()
	{
		return Object("TrafficWheel1").GetComponent<WheelCollider>();
	}

	int Said(string line)
	{
		// Escaping makes the line match literally, including the dots, slashes and plus in a URL.
		// The count includes matches inside longer lines, so "Unity Ads" counts every Unity Ads
		// message.
		return Regex.Matches(output.ToString(), Regex.Escape(line)).Count;
	}

	static void OpenLevel(int level)
	{
		// Storing "Level{n-1}" under "Level{n-1}s" marks the previous level as finished, which
		// unlocks level n; level 1 is always open.
		if (level > 1)
		{
			PlayerPrefs.SetString("Level" + (level - 1) + "s", "Level" + (level - 1));
		}
		Run("Play");
		// Worlds hold five missions each. For level 8, (8+4)/5 is 2, so NextWorld is pressed once
		// and the mission is (7%5)+1 = 3, giving "World2Mission3". For level 15, NextWorld is
		// pressed twice and the mission is 5.
		for (int world = 1; world < (level + 4) / 5; world++)
		{
			Run("NextWorld");
		}
		Run("World" + ((level + 4) / 5) + "Mission" + ((level - 1) % 5 + 1));
		Assert.Equal("Level" + level, Application.loadedLevelName);
	}

	static void Park()
	{
		// The checkpoints must be entered in order before Parking. J17 shows that 100 frames in
		// the spot are not enough and 210 complete the win.
		Run("enter Point1", "enter Point2", "enter Point3", "enter Parking", "frames 210");
	}

	[Fact]
	public void J1_MenuOpensWithAnAdTheSavedVolumeAndTheSavedControls()
	{
		Assert.Equal(1, Said("Heyzap: interstitial shown"));
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Shown("Steering"));
		Assert.False(Shown("Buttons"));

		// These prefs are set after the menu has started, so they take effect only when the menu
		// loads again through Play and BackPress.
		PlayerPrefs.SetFloat("sound", 0.4f);
		PlayerPrefs.SetInt("controls", 1);
		Run("Play", "BackPress");
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(0.4f, Object("Volume").GetComponent<Slider>().value);
		Assert.False(Shown("Steering"));
		Assert.True(Shown("Buttons"));
	}

	[Fact]
	public void J2_EscapeOpensTheExitPromptThatNoClosesAndYesQuits()
	{
		Assert.False(Shown("ExitMenu"));
		Run("key Escape");
		Assert.True(Shown("ExitMenu"));
		Run("ExitNo");
		Assert.False(Shown("ExitMenu"));
		Run("ExitYes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void EscapeOpensNoExitPromptWhileSettingsAreOpen()
	{
		Run("Setting", "key Escape");
		Assert.False(Shown("ExitMenu"));
	}

	[Fact]
	public void J3_SettingsOpenAndCloseAndBlockPlayAndMoreGames()
	{
		Run("Setting");
		Assert.True(Shown("SettingMenu"));
		Run("Play", "MoreGames");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, Said("Open URL"));
		Run("SettingClose");
		Assert.False(Shown("SettingMenu"));

		// Escape opens the exit prompt (see J2), and while the prompt is shown Play and MoreGames
		// still do nothing.
		Run("key Escape", "Play", "MoreGames");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, Said("Open URL"));
	}

	[Fact]
	public void J4_ControlsToggleAndTheLevelReadsThem()
	{
		Run("ChooseControlls");
		Assert.False(Shown("Steering"));
		Assert.True(Shown("Buttons"));
		Assert.Equal(1, PlayerPrefs.GetInt("controls"));
		Run("ChooseControlls");
		Assert.Equal(0, PlayerPrefs.GetInt("controls"));
		// The third toggle sets controls back to 1, so the level opens with buttons and the
		// steering wheel disabled.
		Run("ChooseControlls");

		OpenLevel(1);
		Assert.True(Shown("Buttons"));
		Assert.False(Object("SteeringWheel").GetComponent<Rotation>().enabled);
	}

	[Fact]
	public void J5_VolumeIsSetAndSaved()
	{
		Run("SoundControllers 0.25");
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("sound"));
	}

	[Fact]
	public void J6_MoreGamesOpensTheStorePage()
	{
		Run("MoreGames");
		Assert.Equal(1, Said("Open URL: https://play.google.com/store/apps/developer?id=Sample+Studio"));
	}

	[Fact]
	public void J7_PlayLoadsMission()
	{
		Run("Play");
		Assert.Equal("Mission", Application.loadedLevelName);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void J8_WorldsPageAndClampAtBothEnds()
	{
		Run("Play", "NextWorld");
		Assert.Equal("WORLD 2", TextOf("Heading"));
		Assert.True(Shown("World2") && Shown("Background2") && Shown("PreviousButton") && Shown("NextButton"));
		Assert.False(Shown("World1") || Shown("Background1"));

		Run("NextWorld", "NextWorld");
		Assert.Equal("WORLD 3", TextOf("Heading"));
		Assert.True(Shown("World3") && Shown("Background3"));
		Assert.False(Shown("NextButton") || Shown("World2"));

		Run("PreviousWorld", "PreviousWorld", "PreviousWorld");
		// The first world's heading is "World 1" in mixed case, while later worlds use capitals.
		// Three presses in each direction show that paging stops at world 3 and at world 1.
		Assert.Equal("World 1", TextOf("Heading"));
		Assert.True(Shown("World1") && Shown("Background1") && Shown("NextButton"));
		Assert.False(Shown("PreviousButton") || Shown("Background2"));
	}

	[Fact]
	public void J9_BackAndEscapeLoadTheMenu()
	{
		Run("Play", "BackPress");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("Play", "key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J10_AFinishedMissionOpensTheNextWithLoading()
	{
		// Marking mission 7 as finished unlocks mission 8, which is World2Mission3. Mission 1 is
		// open without any saved progress.
		PlayerPrefs.SetString("Level7s", "Level7");
		Run("Play", "World1Mission1");
		Assert.Equal("Level1", Application.loadedLevelName);

		Run("MainMenu", "Play");
		// The reference is taken before the mission is chosen, so the same object is checked after
		// Level8 loads.
		GameObject loading = Object("Loading");
		Assert.False(loading.activeSelf);
		Run("World2Mission3");
		Assert.True(loading.activeSelf);
		Assert.Equal("Level8", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedMissionDoesNothing()
	{
		// The saved value is "Level2", not "Level1", so level 1 does not count as finished and
		// mission 2 stays locked, as does mission 15.
		PlayerPrefs.SetString("Level1s", "Level2");
		Run("Play", "World1Mission2", "World3Mission5");
		Assert.Equal("Mission", Application.loadedLevelName);
		Assert.False(Shown("Loading"));
	}

	[Fact]
	public void J11_TheLockAfterEachFinishedMissionIsHidden()
	{
		// A finished level N hides Lock N+1: Level1s hides Lock2 and Level14s hides Lock15, while
		// Lock3 stays shown.
		PlayerPrefs.SetString("Level1s", "Level1");
		PlayerPrefs.SetString("Level14s", "Level14");
		Run("Play");
		Assert.False(Shown("Lock2"));
		Assert.False(Shown("Lock15"));
		Assert.True(Shown("Lock3"));
	}

	[Fact]
	public void J12_EachMissionShowsItsSavedStars()
	{
		// The int saved under the level name is its star count. Level 15 with one star shows
		// bright then dull, its third image stays enabled, and mission 2 with nothing saved has
		// its star images disabled.
		PlayerPrefs.SetInt("Level1", 3);
		PlayerPrefs.SetInt("Level15", 1);
		Run("Play");
		Assert.Equal(new[] { "brightStar", "brightStar", "brightStar" }, new[] { SpriteOf("Mission1Star1"), SpriteOf("Mission1Star2"), SpriteOf("Mission1Star3") });
		Assert.Equal(new[] { "brightStar", "dullStar" }, new[] { SpriteOf("Mission15Star1"), SpriteOf("Mission15Star2") });
		Assert.True(Object("Mission15Star3").GetComponent<Image>().enabled);
		Assert.False(Object("Mission2Star1").GetComponent<Image>().enabled);
	}

	[Fact]
	public void J13_ALevelStartsReady()
	{
		Run("Play", "World1Mission1");
		Assert.Equal("Level 1", TextOf("LevelName"));
		Assert.Equal(10, Object("CarHealth").GetComponent<Slider>().value);
		Assert.False(Shown("PauseMenu") || Shown("GameCompleteMenu") || Shown("FinalMission"));
		Assert.True(Shown("Point1"));
		Assert.False(Shown("Point2") || Shown("Point3") || Shown("Parking"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Object("SteeringWheel").GetComponent<Rotation>().enabled);
		Assert.False(Shown("Buttons"));
		// One interstitial comes from the menu's start and one from the level; level 1 shows no
		// Unity Ads, while level 2 shows one.
		Assert.Equal(2, Said("Heyzap: interstitial shown"));
		Assert.Equal(0, Said("Unity Ads"));

		Run("MainMenu");
		OpenLevel(2);
		Assert.Equal(1, Said("Unity Ads: ad shown"));
	}

	[Fact]
	public void J14_CheckpointsHandOverAndTheCarBlinksTheirDirection()
	{
		OpenLevel(1);
		Run("enter Point1", "frames 1");
		Assert.False(Shown("Point1"));
		Assert.True(Shown("Point2"));
		Assert.Equal(1, Said("Sound: check"));
		Assert.True(Shown("RightArrow"));
		Assert.False(Shown("StraightArrow") || Shown("LeftArrow"));

		Run("enter Point2", "frames 1");
		Assert.True(Shown("LeftArrow") && Shown("Point3"));
		Assert.False(Shown("RightArrow"));

		Run("enter Point3", "enter Parking", "frames 40");
		Assert.False(Shown("StraightArrow") || Shown("LeftArrow") || Shown("RightArrow"));

		// A first checkpoint that goes straight takes over the straight blink from Start.
		Run("Restart", "frames 20");
		Object("Point1").GetComponent<Points>().right = false;
		Object("Point1").GetComponent<Points>().straight = true;
		Run("enter Point1");
		int changes = 0;
		for (int frame = 0; frame < 100; frame++)
		{
			bool shown = Shown("StraightArrow");
			Run("frames 1");
			if (Shown("StraightArrow") != shown)
			{
				changes++;
			}
		}
		Assert.Equal(4, changes);
	}

	[Fact]
	public void J15_EachHurdleHitCostsATryAndTheLastEndsTheLevel()
	{
		OpenLevel(1);
		Run("hit Hurdle");
		Assert.Equal(1, Said("Sound: crash"));
		Assert.False(Shown("Try1"));
		Assert.True(Shown("Try2"));
		Run("hit SHurdle", "hit Hurdle", "frames 1");
		Assert.False(Shown("Try2") || Shown("Try3"));
		Assert.Equal("Game Over", TextOf("GameCompleteText"));
		Assert.Equal("Crash", TextOf("GameOverText"));

		// Four hits produce three crash sounds, and gameTry stays at 0 instead of going below it.
		Run("hit Hurdle", "frames 1");
		Assert.Equal(3, Said("Sound: crash"));
		Assert.Equal(0, Object("Car").GetComponent<MyCar>().gameTry);
	}

	[Fact]
	public void J16_TheTimerRunsOutIntoTimeUp()
	{
		OpenLevel(1);
		// After 3590 frames the level is still running, but 20 more end it with Time Up.
		Run("frames 3590");
		Assert.False(Shown("GameCompleteMenu"));
		Run("frames 20");
		Assert.Equal("Time Up", TextOf("GameOverText"));
		Assert.True(Shown("GameCompleteMenu"));
		Assert.False(Shown("GameControlls") || Shown("Stars"));
		Assert.Equal(1, Said("Unity Ads: ad shown"));

		// Parking after time is up still reports Game Over and does not save the level as
		// finished.
		Park();
		Assert.Equal("Game Over", TextOf("GameCompleteText"));
		Assert.Equal("", PlayerPrefs.GetString("Level1s"));
	}

	[Fact]
	public void J17_ParkingFillsTheSliderAndWins()
	{
		OpenLevel(1);
		Run("enter Point1", "enter Point2", "enter Point3", "enter Parking", "frames 100");
		Assert.True(Shown("ParkTime"));
		Assert.False(Shown("GameCompleteMenu"));
		Run("frames 110");
		Assert.True(Shown("GameCompleteMenu"));
		Assert.Equal("Well Done!", TextOf("GameCompleteText"));
		Assert.Equal("Level1", PlayerPrefs.GetString("Level1s"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1"));
	}

	[Fact]
	public void LeavingTheParkingSpotResetsItsSlider()
	{
		OpenLevel(1);
		Run("enter Point1", "enter Point2", "enter Point3", "enter Parking", "frames 100", "exit Parking", "frames 1");
		// Leaving the spot resets and hides the parking slider, and staying out for 200 more
		// frames never completes the level.
		Assert.Equal(0, Object("ParkTime").GetComponent<Slider>().value);
		Assert.False(Shown("ParkTime"));
		Run("frames 200");
		Assert.False(Shown("GameCompleteMenu"));
	}

	[Theory]
	[InlineData(0, "brightStar", "brightStar", "brightStar")]
	[InlineData(1, "brightStar", "brightStar", "dullStar")]
	[InlineData(2, "brightStar", "dullStar", "dullStar")]
	public void TheStarsFollowTheTriesLeft(int hits, string first, string second, string third)
	{
		OpenLevel(1);
		for (int i = 0; i < hits; i++)
		{
			Run("hit Hurdle");
		}
		Park();
		Assert.Equal(new[] { first, second, third }, new[] { SpriteOf("Star1"), SpriteOf("Star2"), SpriteOf("Star3") });
		// Each hit takes one star away, so the saved count is 3 minus the number of hits.
		Assert.Equal(3 - hits, PlayerPrefs.GetInt("Level1"));
	}

	[Fact]
	public void TheLastLevelShowsTheFinalMissionPanelAndRestartsAtLevel1()
	{
		OpenLevel(15);
		Park();
		// The final level shows the FinalMission panel instead of the usual complete menu, and
		// Restart from there starts level 1 again.
		Assert.True(Shown("FinalMission"));
		Assert.False(Shown("GameCompleteMenu"));
		Run("Restart");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void J18_PauseStopsTimeAndCarInputAndResumeUndoesIt()
	{
		OpenLevel(1);
		Run("frames 60", "PauseMenu");
		Assert.True(Shown("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Object("Car").GetComponent<CarUserControl>().enabled);
		Assert.True(Rotation.isPaused);
		Run("frames 60");
		// The 60 frames before the pause bring the timer to 59, and the 60 frames during the pause
		// leave it there, to two decimal places.
		Assert.Equal(59, Object("Timer").GetComponent<MyTime>().seconds, 2);

		Run("Resume");
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Object("Car").GetComponent<CarUserControl>().enabled);
		Assert.False(Rotation.isPaused);
	}

	[Fact]
	public void PausingIsRefusedAfterAWinAndAfterALoss()
	{
		OpenLevel(1);
		Park();
		Run("PauseMenu");
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);

		// Three hurdle hits use up every try, so the level is lost before the pause is attempted.
		Run("Restart", "hit Hurdle", "hit Hurdle", "hit Hurdle", "frames 1", "PauseMenu");
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void J19_RestartMainMenuAndNextLevelLeaveTheLevel()
	{
		OpenLevel(1);
		Run("enter Point1", "PauseMenu", "Restart");
		Assert.Equal("Level1", Application.loadedLevelName);
		// Restart reloads the level with the first checkpoint shown again and timeScale back at 1.
		Assert.True(Shown("Point1"));
		Assert.Equal(1, Time.timeScale);
		Run("NextLevel");
		Assert.Equal("Level2", Application.loadedLevelName);
		Run("MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J20_TheSteeringWheelTurnsWithTheInputUnlessPaused()
	{
		OpenLevel(1);
		Transform wheel = Object("SteeringWheel").transform;
		Run("key RightArrow");
		// Right input turns the wheel so its right axis points straight down and left input turns
		// it straight up; while paused, the wheel ignores input.
		Assert.Equal(-1, wheel.right.y, 3);
		Run("key LeftArrow");
		Assert.Equal(1, wheel.right.y, 3);
		Run("PauseMenu", "key RightArrow");
		Assert.Equal(1, wheel.right.y, 3);
	}

	[Fact]
	public void J21_TheTrafficCarDrivesTurnsAndBrakesForThePlayerAhead()
	{
		OpenLevel(1);
		Run("frames 30");
		Assert.Equal(300, Wheel().motorTorque);
		Assert.Equal(0, Wheel().brakeTorque);
		Assert.True(Object("TrafficCar").transform.forward.x > 0.1f);

		// The player's car is placed ahead of the traffic car, which cuts its motor and brakes at
		// 600; moving the car away restores the 300 motor torque.
		Run("move Car 30 0 4", "frames 1");
		Assert.Equal(0, Wheel().motorTorque);
		Assert.Equal(600, Wheel().brakeTorque);
		Run("move Car 0 0 0", "frames 1");
		Assert.Equal(300, Wheel().motorTorque);
	}

	[Fact]
	public void TheTrafficCarsLeftRayPassesCheckpointsButBrakesAndTurnsTriggerForHurdles()
	{
		OpenLevel(1);
		// A checkpoint in the left ray's path does not slow the traffic car, but a hurdle in the
		// same place makes it brake and turns its box collider into a trigger.
		Run("move Point1 27 0 5", "frames 1");
		Assert.Equal(300, Wheel().motorTorque);
		Assert.False(Object("TrafficCar").GetComponent<BoxCollider>().isTrigger);

		Run("move Point1 0 0 20", "move Hurdle 27 0 5", "frames 1");
		Assert.Equal(600, Wheel().brakeTorque);
		Assert.True(Object("TrafficCar").GetComponent<BoxCollider>().isTrigger);
	}

	[Fact]
	public void TheTrafficCarsWaypointWrapsAfterTheLast()
	{
		OpenLevel(1);
		TrafficCarController driver = Object("TrafficCar").GetComponent<TrafficCarController>();
		// Placing the traffic car at each waypoint advances the index, and reaching the last one
		// wraps it back to 0.
		Run("move TrafficCar 40 0 20", "frames 1", "move TrafficCar 40 0 -20", "frames 1");
		Assert.Equal(2, driver.waypoint);
		Run("move TrafficCar 20 0 -20", "frames 1");
		Assert.Equal(0, driver.waypoint);
	}

	[Fact]
	public void J22_EachLightTogglesEveryHalfSecond()
	{
		OpenLevel(1);
		// After 15 frames Light1 is off and Light2 is on, and 30 frames later their states have
		// swapped.
		Run("frames 15");
		Assert.False(Shown("Light1"));
		Assert.True(Shown("Light2"));
		Run("frames 30");
		Assert.True(Shown("Light1"));
		Assert.False(Shown("Light2"));
	}

	[Fact]
	public void J23_TheWalkerHeadsForItsTargets()
	{
		OpenLevel(1);
		NavMeshAgent agent = Object("Walker").GetComponent<NavMeshAgent>();
		Assert.Equal(20, agent.destination.z);
		// The walker must be the one entering a target for its destination to switch to the other
		// target.
		Run("enter WalkPoint2 Walker");
		Assert.Equal(-20, agent.destination.z);
		Run("enter WalkPoint1 Walker");
		Assert.Equal(20, agent.destination.z);
	}

	[Fact]
	public void J24_TheCameraLooksAtTheCarOnceAtStart()
	{
		OpenLevel(1);
		Transform camera = Object("Camera").transform;
		Vector3 toCar = Object("Car").transform.position - camera.position;
		Assert.Equal(0, (camera.forward - toCar * (1 / toCar.magnitude)).magnitude, 3);
		Run("move Car 10 0 10", "frames 1");
		// toCar still points to the car's starting position, so a match after the car moves shows
		// the camera aimed only once.
		Assert.Equal(0, (camera.forward - toCar * (1 / toCar.magnitude)).magnitude, 3);
	}

	[Fact]
	public void J25_TheCrashZoneFlagsThePlayerWhileItStays()
	{
		OpenLevel(1);
		Run("stay CrashZone");
		Assert.True(Crash.isGameOver);
		Run("exit CrashZone");
		Assert.False(Crash.isGameOver);
		// Only the player in the zone sets the flag; the walker staying there leaves it false.
		Run("stay CrashZone Walker");
		Assert.False(Crash.isGameOver);
	}
}
