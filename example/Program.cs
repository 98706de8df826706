// The example: a short console program that does the Unity engine's part for the game's scripts.
// It builds the scenes in build order with blank art and sound, loads MainMenu and runs the
// commands typed on standard input, one a line, until the input ends or quitting is asked.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public static class Example
{
	/// <summary>
	/// Start runs before the first line is read, so MainMenu is built and its scripts have run
	/// Awake and Start before any command arrives.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		// quitRequested is checked before each read, so a command whose script calls
		// Application.Quit ends the run without waiting for another line.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>
	/// Registers MainMenu, Mission and Level1..Level15 in build order and loads MainMenu.
	/// </summary>
	public static void Start()
	{
		SceneManager.AddToBuild("MainMenu", BuildMainMenu);
		SceneManager.AddToBuild("Mission", BuildMission);
		for (int n = 1; n <= 15; n++)
		{
			// A C# for loop shares one n across all its passes, so each lambda needs its own copy;
			// capturing n directly would make every level builder see 16.
			int level = n;
			SceneManager.AddToBuild("Level" + level, () => BuildLevel(level));
		}
		// LoadScene only records the name; FinishLoad then builds MainMenu and calls Awake and
		// Start, and without it the scene would hold no objects.
		SceneManager.LoadScene("MainMenu");
		SceneManager.FinishLoad();
	}

	/// <summary>
	/// Runs one command: a click, frames, a key, a contact, a move or a look at the screen.
	/// </summary>
	public static void Run(string line)
	{
		// Runs of spaces are dropped, so "frames   3" reads like "frames 3", and a blank line does
		// nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		try
		{
			switch (words[0])
			{
				case "frames":
					// A count of 0 or less runs no frames; a missing count throws
					// IndexOutOfRangeException, which the catch below reports.
					for (int i = int.Parse(words[1]); i > 0; i--)
					{
						SceneManager.RunFrame();
					}
					break;
				case "key":
					// The key is held for exactly one frame: "key RightArrow" makes
					// GetAxis("Horizontal") return 1 during that frame's Update, and 0 again
					// afterwards.
					Input.held.Add(Enum.Parse<KeyCode>(words[1]));
					SceneManager.RunFrame();
					Input.held.Clear();
					break;
				case "enter":
					// Trigger messages receive the other object's Collider itself, while "hit"
					// wraps it in a Collision, as OnCollisionEnter expects.
					Contact("OnTriggerEnter", words, collider => collider);
					break;
				case "stay":
					Contact("OnTriggerStay", words, collider => collider);
					break;
				case "exit":
					Contact("OnTriggerExit", words, collider => collider);
					break;
				case "hit":
					Contact("OnCollisionEnter", words, collider => new Collision(collider));
					break;
				case "move":
					GameObject moved = Named(words[1]);
					if (moved != null)
					{
						// Only the position changes; no contact message is sent, so a move that
						// brings objects together still needs an enter or hit command.
						moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
					}
					break;
				case "show":
					// With no name the whole screen is printed; an unknown name has already been
					// reported by Named, so nothing more is printed for it.
					GameObject shown = words.Length == 1 ? null : Named(words[1]);
					if (words.Length == 1)
					{
						Show();
					}
					else if (shown != null)
					{
						Inspect(shown);
					}
					break;
				default:
					// Any other first word is taken as the name of a script method, with the
					// remaining words as its numeric arguments.
					Click(words);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("Cannot read: " + line);
		}
	}

	static float Number(string word)
	{
		// Invariant culture makes "1.5" parse the same on every machine, whatever its locale's
		// decimal separator.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Named(string name)
	{
		// The search covers active and inactive objects in build order, so with duplicate names
		// the first one built wins.
		GameObject found = SceneManager.objects.FirstOrDefault(o => o.name == name);
		if (found == null)
		{
			Console.WriteLine("No object named " + name);
		}
		return found;
	}

	/// <summary>
	/// MOVER (the car when none is named) meets OBJECT: OBJECT's scripts hear of MOVER's collider,
	/// then MOVER's scripts of OBJECT's, as Unity's physics would tell them.
	/// </summary>
	static void Contact(string message, string[] words, Func<Collider, object> with)
	{
		// The mover is looked up only once the target is found, so a missing target gives one
		// message; with no third word the mover is Car.
		GameObject target = Named(words[1]), mover = target == null ? null : Named(words.Length > 2 ? words[2] : "Car");
		if (target == null || mover == null)
		{
			return;
		}
		if (!target.activeSelf || !mover.activeSelf)
		{
			// The name printed is the target's if it is inactive, otherwise the mover's.
			Console.WriteLine("Not active: " + (target.activeSelf ? mover.name : target.name));
			return;
		}
		// Scripts that were activated or added since the last frame run Start before the contact,
		// matching the order used for frames.
		SceneManager.StartPending();
		// The target hears first: "enter Point1" sends OnTriggerEnter with Car's BoxCollider to
		// Point1's scripts, then sends Point1's BoxCollider to Car's scripts.
		target.SendMessage(message, with(mover.GetComponent<Collider>()));
		mover.SendMessage(message, with(target.GetComponent<Collider>()));
		// A handler may ask for a scene load, and it completes here rather than on the next frame.
		SceneManager.FinishLoad();
	}

	/// <summary>
	/// Calls the public method of that name on the scene's script that has it, as a button or
	/// slider bound to it would.
	/// </summary>
	static void Click(string[] words)
	{
		// Every argument is a float: "SetVolume 0.5" passes 0.5f, and a non-numeric word throws
		// FormatException, which Run reports.
		object[] args = words.Skip(1).Select(word => (object)Number(word)).ToArray();
		foreach (MonoBehaviour script in SceneManager.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
		{
			// DeclaredOnly limits the search to methods written on the script's own class, so
			// inherited MonoBehaviour methods such as CancelInvoke cannot be clicked.
			MethodInfo method = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			// A method matches on name and parameter count only; a parameter that is not a float
			// makes Invoke throw ArgumentException, which Run reports as "Cannot read".
			if (method != null && method.GetParameters().Length == args.Length)
			{
				// DoNotWrapExceptions lets a script's own exception reach the caller as itself
				// instead of as TargetInvocationException.
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
				// Only the first matching script is called, counting objects in build order and
				// then components in the order they were added.
				SceneManager.FinishLoad();
				return;
			}
		}
		Console.WriteLine("Unknown command: " + words[0]);
	}

	static void Show()
	{
		Console.WriteLine(SceneManager.loadedScene + ", time scale " + Time.timeScale);
		// Inactive objects are left out; each line adds any text in quotes, a slider's value, and
		// an image's sprite name or "(image hidden)".
		foreach (GameObject o in SceneManager.objects.Where(o => o.activeSelf))
		{
			Text text = o.GetComponent<Text>();
			Slider slider = o.GetComponent<Slider>();
			Image image = o.GetComponent<Image>();
			Console.WriteLine("  " + o.name
				+ (text != null ? " \"" + text.text + "\"" : "")
				+ (slider != null ? " " + slider.value : "")
				+ (image != null ? (image.enabled ? " " + image.sprite : " (image hidden)") : ""));
		}
	}

	/// <summary>
	/// Prints the public fields and properties of each component, as an inspector would.
	/// </summary>
	static void Inspect(GameObject o)
	{
		// The Transform is listed first because the GameObject constructor adds it before any
		// other component.
		foreach (Component component in o.GetComponents<Component>())
		{
			Console.WriteLine(component.GetType().Name);
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Print(field.Name, field.GetValue(component));
			}
			foreach (PropertyInfo property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				Print(property.Name, property.GetValue(component));
			}
		}
	}

	static void Print(string name, object value)
	{
		// Arrays print their elements joined by commas through ToString, so Mission's bg shows
		// "Background1, Background2, Background3"; null prints None.
		Console.WriteLine("  " + name + ": " + (value is Array list ? string.Join(", ", list.Cast<object>()) : value ?? "None"));
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
	{
		// The GameObject constructor adds the object to SceneManager.objects, so each builder only
		// has to make its objects.
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	static GameObject Hidden(string name)
	{
		GameObject made = Make(name);
		made.SetActive(false);
		return made;
	}

	/// <summary>
	/// An object that takes part in contacts and rays: a box of width by length, 2 high.
	/// </summary>
	static GameObject Solid(string name, string tag, float x, float z, float width, float length)
	{
		// The box is centred at y 0, so it spans -1 to 1 in height; x and z give its centre on the
		// ground.
		GameObject made = Make(name, x, 0, z);
		made.tag = tag;
		made.AddComponent<BoxCollider>().size = new Vector3(width, 2, length);
		return made;
	}

	static Text Label(string name)
	{
		return Make(name).AddComponent<Text>();
	}

	static Image Picture(string name, Sprite sprite)
	{
		Image image = Make(name).AddComponent<Image>();
		image.sprite = sprite;
		return image;
	}

	static Slider Bar(string name, float maxValue)
	{
		Slider slider = Make(name).AddComponent<Slider>();
		// minValue stays 0, so a bar made with Bar(name, 10) clamps its value to the range 0 to
		// 10.
		slider.maxValue = maxValue;
		return slider;
	}

	static void BuildMainMenu()
	{
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.exitMenu = Make("ExitMenu");
		menu.settingMenu = Make("SettingMenu");
		menu.steering = Picture("Steering", new Sprite("steering")).gameObject;
		menu.buttons = Picture("Buttons", new Sprite("buttons")).gameObject;
		menu.volume = Bar("Volume", 1);
		menu.pickup = new AudioClip("pickup");
	}

	static void BuildMission()
	{
		Mission mission = Make("Mission").AddComponent<Mission>();
		mission.heading = Label("Heading");
		mission.heading.text = "WORLD 1";
		mission.previousButton = Make("PreviousButton");
		mission.nextButton = Make("NextButton");
		mission.world1 = Make("World1");
		mission.world2 = Make("World2");
		mission.world3 = Make("World3");
		mission.bg = new[] { Make("Background1"), Make("Background2"), Make("Background3") };
		// LockN covers mission N; every lock is shown until LockManger hides it.
		Sprite locked = new Sprite("lock"), dull = new Sprite("dullStar");
		// Range(2, 14) yields 2 to 15, so lockImage[0] is Lock2; mission 1 has no lock.
		mission.lockImage = Enumerable.Range(2, 14).Select(m => Picture("Lock" + m, locked).gameObject).ToArray();
		// This makes 15 missions times 3 stars, giving 45 images named like Mission4Star2, and all
		// of them start dull.
		mission.stars = Enumerable.Range(1, 15).Select(m => new StarsGain { levelStar = Enumerable.Range(1, 3).Select(s => Picture("Mission" + m + "Star" + s, dull)).ToArray() }).ToArray();
		mission.brightStar = new Sprite("brightStar");
		mission.loading = Make("Loading");
		mission.pickup = new AudioClip("pickup");
	}

	static void BuildLevel(int n)
	{
		GameController game = Make("GameController").AddComponent<GameController>();
		game.levelName = "Level " + n;
		// Each level leads to the next: Level3 gets "Level4", and Level15 leads back to MainMenu.
		game.nextLevel = n < 15 ? "Level" + (n + 1) : "MainMenu";
		game.levelNameText = Label("LevelName");
		game.pauseMenu = Make("PauseMenu");
		game.gameCompleteMenu = Make("GameCompleteMenu");
		game.gameCompleteText = Label("GameCompleteText");
		game.gameOverText = Label("GameOverText");
		game.missionFailed = Picture("MissionFailed", new Sprite("missionFailed"));
		game.finalMission = Make("FinalMission");
		game.gameOverButtons = new[] { Make("NextLevelButton") };
		game.gameWinButton = Make("RetryButton");
		game.stars = Make("Stars");
		game.bright = new Sprite("brightStar");
		game.dull = new Sprite("dullStar");
		game.brightStars = new[] { Picture("Star1", game.dull), Picture("Star2", game.dull), Picture("Star3", game.dull) };
		game.gameControlls = Make("GameControlls");
		game.buttons = Make("Buttons");
		game.rot = Picture("SteeringWheel", new Sprite("steeringWheel")).gameObject.AddComponent<Rotation>();
		game.parkTime = Bar("ParkTime", 10);
		game.parkTime.gameObject.SetActive(false);
		game.carHealth = Bar("CarHealth", 10);
		game.timeUp = Make("Timer").AddComponent<MyTime>();
		game.timeUp.seconds = 60;
		game.pickup = new AudioClip("pickup");

		// The car sits at the origin, 2 wide and 4 long, tagged Player; contact commands with no
		// mover named use it.
		GameObject car = Solid("Car", "Player", 0, 0, 2, 4);
		MyCar myCar = car.AddComponent<MyCar>();
		car.AddComponent<AudioSource>();
		game.carScript = car.AddComponent<CarUserControl>();
		game.myCarObjects = myCar;
		// The game controller and the car's script each hold a reference to the other.
		myCar.gameControlObject = game;
		myCar.rightArrow = Hidden("RightArrow");
		myCar.leftArrow = Hidden("LeftArrow");
		myCar.straightArrow = Hidden("StraightArrow");
		myCar.gameTryIcons = Enumerable.Range(1, 3).Select(i => Picture("Try" + i, new Sprite("try")).gameObject).ToArray();
		myCar.crashSound = new AudioClip("crash");
		myCar.checkSound = new AudioClip("check");

		// The checkpoints turn right, then left, then go straight to the parking spot.
		Points[] points = { Solid("Point1", "points", 0, 20, 4, 2).AddComponent<Points>(), Solid("Point2", "points", 10, 40, 4, 2).AddComponent<Points>(), Solid("Point3", "points", -10, 60, 4, 2).AddComponent<Points>() };
		points[0].right = true;
		points[1].left = true;
		points[2].straight = true;
		Parking parking = Solid("Parking", "parking", 0, 80, 4, 6).AddComponent<Parking>();
		parking.parkTime = game.parkTime;
		parking.parkSlider = game.parkTime.gameObject;
		// The checkpoints form a chain Point1 → Point2 → Point3 → Parking, which matches the order
		// of game.points below.
		points[0].nextObject = points[1].gameObject;
		points[1].nextObject = points[2].gameObject;
		points[2].nextObject = parking.gameObject;
		game.points = new[] { points[0].gameObject, points[1].gameObject, points[2].gameObject, parking.gameObject };
		Solid("Hurdle", "hurdle", 5, 10, 2, 2);
		Solid("SHurdle", "SHurdle", -5, 10, 2, 2);

		GameObject traffic = Solid("TrafficCar", "Untagged", 30, 0, 2, 4);
		TrafficCarController driver = traffic.AddComponent<TrafficCarController>();
		traffic.AddComponent<Rigidbody>().mass = 1200;
		driver.colid = traffic.GetComponent<BoxCollider>();
		// All four wheels and tyres start at x 30, under the traffic car, with y and z at 0.
		driver.wheels = Enumerable.Range(1, 4).Select(i => Make("TrafficWheel" + i, 30).AddComponent<WheelCollider>().transform).ToArray();
		driver.tyre = Enumerable.Range(1, 4).Select(i => Make("TrafficTyre" + i, 30).transform).ToArray();
		driver.target = new[] { Make("Waypoint1", 40, 0, 20).transform, Make("Waypoint2", 40, 0, -20).transform, Make("Waypoint3", 20, 0, -20).transform };
		driver.enginePower = 500;
		driver.AreaforChangePAth = 3;
		driver.Rayheight = 0.5f;
		driver.RightSensorlength = 1;
		driver.LeftSensorlength = 1;
		driver.distancrFromBody = 2;
		driver.RightAngle = 30;
		driver.LeftAngle = 30;

		// Light1 starts active and Light2 hidden.
		Make("Lights").AddComponent<LightController>().myLights = new[] { Make("Light1"), Hidden("Light2") };
		GameObject walker = Solid("Walker", "Untagged", -30, 0, 1, 1);
		CharacterMover mover = walker.AddComponent<CharacterMover>();
		mover.myCharacter = walker.AddComponent<NavMeshAgent>();
		mover.target = Make("WalkTarget1", -30, 0, 20).transform;
		mover.target1 = Make("WalkTarget2", -30, 0, -20).transform;
		Solid("WalkPoint1", "point1", -30, 15, 2, 2);
		Solid("WalkPoint2", "point2", -30, -15, 2, 2);
		// The camera starts above and behind the car, at (0, 5, -10), and is given the car's
		// transform as its target.
		Make("Camera", 0, 5, -10).AddComponent<Cmaera>().target = car.transform;
		Solid("CrashZone", "Untagged", -15, 30, 4, 4).AddComponent<Crash>();
	}
}
