// The host: plays the Unity engine's part for the scripts in src/. It builds the scenes, runs the
// frame loop, hands over clicks and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
	// The rate that GameController asks for.
	public const float Step = 1f / 30;

	public static void Main (string[] args)
	{
		// The first argument is the build index to start, 0 when absent; each input line is then
		// one command, and an unknown first word is ignored.
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps spaces in the argument, so "click Bottom Left
			// Anchor" gives the name "Bottom Left Anchor".
			string[] words = line.Trim().Split(' ', 2);
			if (words[0] == "wait")
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if (words[0] == "click" && !Click(words[1]))
				Console.WriteLine(words[1] + " takes no click");
			else if (words[0] == "kill")
				GameController.Instance.IncrementKills();
			else if (words[0] == "show")
				Show();
		}
	}

	// Starts a scene as the build does: the persistent Loading_Manager first, then the scene.
	public static void Start (int scene)
	{
		Engine.scenes = Scenes();
		// Instance is static and set in the manager's Awake, so the manager is built only on a
		// process's first Start.
		if (Loading_Manager.Instance == null)
		{
			GameObject manager = new GameObject("Loading_Manager");
			GameObject screen = new GameObject("LoadingScreen", manager);
			// LoadingScreen starts inactive, so Find and Show skip it until Load_Level shows it.
			screen.SetActive(false);
			manager.AddComponent<Loading_Manager>().loadingScreen = screen;
			manager.AddComponent<Dont_Destroy>();
		}
		// LoadLevel only records the index; the second frame builds the scene and runs its Start
		// and Update, so the scene is live when Start returns.
		Engine.Frame(Step);
		Application.LoadLevel(scene);
		Engine.Frame(Step);
	}

	public static void Wait (float seconds)
	{
		// Runs seconds / Step frames, rounded; the half-step margin absorbs float drift, so 0.5
		// gives 15 frames and 0.2 gives 6.
		for (float t = 0; t < seconds - Step / 2; t += Step)
			Engine.Frame(Step);
	}

	// As NGUI does: OnClick goes to an active object that has an enabled collider.
	public static bool Click (string name)
	{
		GameObject button = GameObject.Find(name);
		// Find sees only live objects, so an inactive or unloaded button, or one without an
		// enabled collider, takes no click; a hidden UIPanel above it does not matter.
		if (!button || !button.GetComponent<Collider>() || !button.GetComponent<Collider>().enabled)
			return false;
		button.SendMessage("OnClick");
		// One frame follows, so a level the click asks for through Application.LoadLevel is built
		// before Click returns.
		Engine.Frame(Step);
		return true;
	}

	public static void Show ()
	{
		Console.WriteLine("Scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Objects())
		{
			string line = "  " + g.name;
			if (g.GetComponent<UILabel>())
				line += " \"" + g.GetComponent<UILabel>().text + "\"";
			if (g.GetComponent<Text>())
				line += " \"" + g.GetComponent<Text>().text + "\"";
			if (g.GetComponent<UIPanel>())
				line += " panel " + (g.GetComponent<UIPanel>().enabled ? "on" : "off");
			if (g.GetComponent<Camera>())
				line += " camera " + (g.GetComponent<Camera>().enabled ? "on" : "off");
			if (g.GetComponent<Collider>())
				line += " collider " + (g.GetComponent<Collider>().enabled ? "on" : "off");
			Console.WriteLine(line);
		}
	}

	// The build's scenes, by build index.
	static (string, Action)[] Scenes ()
	{
		// Build indices: 0 Splash, 1 to 12 Level_1 to Level_12, 13 Menu, 14 Loader, 15 Countdown,
		// 16 Endless.
		List<(string, Action)> scenes = new List<(string, Action)> { ("Splash", () => Make<InitScene>("InitScene")) };
		for (int i = 1; i <= 12; i++)
			scenes.Add(("Level_" + i, () => Level("drone")));
		scenes.Add(("Menu", Menu));
		scenes.Add(("Loader", () => Make<Load_Immediately>("Loader")));
		scenes.Add(("Countdown", Countdown));
		scenes.Add(("Endless", () => Level("endless")));
		return scenes.ToArray();
	}

	static void Level (string targetName)
	{
		// The scene is built inside the loading frame before its Start calls, so fields set after
		// AddComponent, such as targetName, are in place by Start but not in Awake.
		GameController game = Make<GameController>("GameController");
		game.gameObject.AddComponent<AudioSource>();
		game.targetName = targetName;
		game.targetAmount = 5;
		game.timer = 60;
		game.completeMusic = new AudioClip { name = "LevelComplete" };
		foreach (string label in new[] { "TimerLabel", "LevelLabel", "ObjectiveLabel", "AnimalNameLabel", "AnimalBio", "ObjectiveTitle", "lblAmmoRemaining" })
			Make<UILabel>(label);
		// Hidden until the level starts.
		foreach (string panel in new[] { "TimerPanel", "LevelObjectivePanel", "Bottom Left Anchor", "Bottom Right Anchor" })
			Panel(panel, false);
		GameObject win = Panel("LevelWinGUI", false);
		Make<UILabel>("LevelWinDescription", win).text = "{num_seconds} seconds left, {num_kills} drones down: {point_value} coins";
		Button<NextLevel>("NextLevel", win);
		Button<LoadMenu>("LoadMenu", win);
		// LevelWinGUI holds two buttons and LevelLoseGUI one, as the tests' collider counts
		// expect.
		Button<RetryLevel>("RetryLevel", Panel("LevelLoseGUI", false));
		Button<StartLevel>("StartLevel", Panel("PreLevelGUI", true));
		Make<Camera>("FPSCamera").enabled = false;
		Make<Camera>("GunView").enabled = false;
		Make<Camera>("ObjectiveCamera");
		new GameObject("GunControls");
		new GameObject("GunListing");
		GunHanddle player = Make<GunHanddle>("Player");
		player.CurrentGun = player.gameObject.AddComponent<Gun>();
	}

	// The level select is showing; the main menu waits behind it.
	static void Menu ()
	{
		Make<BoxCollider>("Play", Panel("MainMenu", false)).enabled = false;
		Make<BoxCollider>("Level1", Panel("LevelSelect", true));
		Button<LoadMenu>("LoadMenu");
		Make<GameRotator>("GameRotator");
	}

	static void Countdown ()
	{
		Load_After countdown = Make<Load_After>("Countdown");
		countdown.T = countdown.gameObject.AddComponent<Text>();
		countdown.F = 3;
	}

	static T Make<T> (string name, GameObject parent = null) where T : Component, new()
	{
		return new GameObject(name, parent).AddComponent<T>();
	}

	// A button is an object with its script and a BoxCollider.
	static void Button<T> (string name, GameObject parent = null) where T : Component, new()
	{
		Make<T>(name, parent).gameObject.AddComponent<BoxCollider>();
	}

	static GameObject Panel (string name, bool shown)
	{
		// A hidden panel is only a disabled UIPanel, so its object and children stay findable.
		UIPanel panel = Make<UIPanel>(name);
		panel.enabled = shown;
		return panel.gameObject;
	}
}
