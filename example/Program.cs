// The engine's part, which in Unity the scene files and the player do: builds each scene's objects
// as the scripts expect them (there is no art), runs the frames, and turns typed commands into
// taps, trigger entries and waiting.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	public static void Build(string name)
	{
		// Names other than the six cases build nothing, so Engine.Load leaves an empty scene and
		// Show prints only its header.
		switch(name)
		{
			case "Menu": Menu(); break;
			case "Garage": Garage(); break;
			case "Selection": Selection(); break;
			case "EpisodeSelection": EpisodeSelection(); break;
			case "Episode1": Episode1(); break;
			case "GameOver": GameOver(); break;
		}
	}

	/// <summary>
	/// The parent is set before the active flag. An inactive object also hides every descendant,
	/// because activeInHierarchy walks up the parent chain.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject(name);
		if(parent != null)
		{
			made.transform.parent = parent.transform;
		}
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Only x and z are taken, so every placed object lies at height 0, and yaw turns it about the
	/// vertical axis.
	/// </summary>
	static GameObject Place(GameObject placed, float x, float z, float yaw)
	{
		placed.transform.position = new Vector3(x, 0, z);
		placed.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return placed;
	}

	static Text Label(string name)
	{
		return Make(name).AddComponent<Text>();
	}

	static Button Press(string name, bool on, GameObject parent = null)
	{
		Button button = Make(name, parent).AddComponent<Button>();
		button.interactable = on;
		return button;
	}

	/// <summary>
	/// Builds AutoMobile0 to AutoMobile2 under one container, with only the first active. Garage
	/// and Selection both hand this container to their scripts.
	/// </summary>
	static GameObject Vehicles()
	{
		GameObject container = Make("_Container");
		for(int i = 0; i < 3; i ++)
		{
			Make("AutoMobile" + i, container, i == 0);
		}
		return container;
	}

	static void Menu()
	{
		Make("Menu").AddComponent<MenuManager>()._Loading = Make("_Loading", null, false);
		Make("Banner").AddComponent<Banner>();
	}

	static void Garage()
	{
		Garage_Manager garage = Make("Garage").AddComponent<Garage_Manager>();
		garage._Container = Vehicles();
		garage._TotalEarning = Label("_TotalEarning");
		garage._TotalEarning.gameObject.AddComponent<Animation>();
		garage._Curent_Auto_Price = Label("_Curent_Auto_Price");
		garage._Buy = Make("_Buy");
		garage._Next = Press("_Next", true).gameObject;
		garage._Loading = Make("_Loading", null, false);
		garage.cameraclose = Make("cameraclose");
		garage._Specs = Make("_Specs");
		garage._BusBodyMat = new Material();
		garage._Mat1 = new Material();
		garage._Mat2 = new Material();
		garage._Mat3 = new Material();
	}

	static void Selection()
	{
		MySelectionScript picker = Make("Selection").AddComponent<MySelectionScript>();
		picker.Container = Vehicles();
		picker.AutoPrice = Label("AutoPrice");
		picker._Next = Press("_Next", true);
		picker._Buy = Make("_Buy");
	}

	static void EpisodeSelection()
	{
		LevelSelectionManager levels = Make("EpisodeSelection").AddComponent<LevelSelectionManager>();
		levels._Loading = Make("_Loading", null, false);
		levels._Episode_Container = Make("_Episode_Container");
		// All twenty buttons start off. The tests expect the script to turn on only the unlocked
		// ones, which is Episode1 alone when nothing is stored.
		for(int i = 1; i <= 20; i ++)
		{
			Press("Episode" + i, false, levels._Episode_Container);
		}
	}

	static void Episode1()
	{
		GameManager game = Make("Episode").AddComponent<GameManager>();
		game.adBool = true;
		game._Limos = Make("_Limos");
		for(int i = 0; i < 3; i ++)
		{
			// All three vehicles start inactive. The tests show the one stored under Auto becoming
			// active after the first frame.
			GameObject vehicle = Make("AutoMobile" + i, game._Limos, false);
			vehicle.AddComponent<Rigidbody>();
			for(int j = 0; j < 8; j ++)
			{
				// Children 0 to 5 are Part0 to Part5, child 6 is an active Driving and child 7 an
				// inactive Parked.
				Make(j == 6 ? "Driving" : j == 7 ? "Parked" : "Part" + j, vehicle, j != 7);
			}
			// The tagged collider sits under Part0, so it is active only while its vehicle is.
			// Engine.Enter passes the first active one to OnTriggerEnter.
			Make("Underside", vehicle.transform.GetChild(0).gameObject).AddComponent<BoxCollider>().gameObject.tag = "Underside";
		}
		// Spawn points come after the three vehicles, so they are children 3 to 5 of _Limos.
		// Spawn4, for example, stands at x 80, z -50, turned 120 degrees.
		for(int i = 3; i < 6; i ++)
		{
			Place(Make("Spawn" + i, game._Limos), i * 20, -50, i * 30);
		}
		GameObject hud = Make("Hud"), map = Make("Map"), traffic = Make("Traffic");
		hud.AddComponent<Rotation>();
		Make("Controls").tag = "control";
		game._Pickup_Stops = Make("_Pickup_Stops");
		game._Drop_Stops = Make("_Drop_Stops");
		// Stop0 goes under _Pickup_Stops and Stop1 to Stop12 under _Drop_Stops, all inactive and
		// 40 units apart along x.
		for(int i = 0; i < 13; i ++)
		{
			GameObject stop = Place(Make("Stop" + i, i == 0 ? game._Pickup_Stops : game._Drop_Stops, false), i * 40, 100, 0);
			string[] parts = { "People", "Passenger", "WalkTarget", "ArrowPoint", "ParkingPose", i == 0 ? "Parking" : "ParkingDrop" };
			for(int j = 0; j < parts.Length; j ++)
			{
				// Only People starts inactive. Each part sits 3 units further along x and 1
				// further along z than the one before, so in Stop2 ArrowPoint is at x 89, z 103.
				Place(Make(parts[j], stop, j != 0), i * 40 + j * 3, 100 + j, 90);
			}
			// Child 5 is the last entry of parts, the Parking or ParkingDrop trigger, so
			// reordering parts would move the collider and ParkingManager onto another object.
			GameObject trigger = stop.transform.GetChild(5).gameObject;
			trigger.AddComponent<BoxCollider>();
			ParkingManager parking = trigger.AddComponent<ParkingManager>();
			parking.Hud = hud;
			parking.Map = map;
			parking.Traffic = traffic;
			Make("Marker", trigger);
		}
		Make("Arrow").AddComponent<LookTar>();
		Make("Countdown").AddComponent<TimeScript>().time = 120;
		GameObject limit = Make("LimitOut");
		limit.AddComponent<BoxCollider>();
		limit.AddComponent<LimitOut>();
		game._Pause_Screen = Make("_Pause_Screen", null, false);
		game.Loading = Make("Loading", null, false);
	}

	static void GameOver()
	{
		GameOver results = Make("GameOver").AddComponent<GameOver>();
		results._Episode_Completed = Make("_Episode_Completed", null, false);
		results._Episode_Failed = Make("_Episode_Failed", null, false);
		results.Next = Press("Next", false);
		results._Total_Earning = Label("_Total_Earning");
		results.Earning = Label("Earning");
		results.Loading = Make("Loading", null, false);
	}
}

public static class Program {

	public static void Main(string[] args)
	{
		// The builder must be set before the first Load, which calls it.
		Engine.builder = Scenes.Build;
		Engine.Load(args.Length > 0 ? args[0] : "Menu");
		Show();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// A line is wait with a number of seconds, enter with a trigger name, or a method name
			// with at most one argument. The number is read with a dot as the decimal mark
			// whatever the culture.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string argument = words.Length == 2 ? words[1] : null;
			float seconds;
			if(words.Length == 2 && words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Engine.Wait(seconds);
			}
			else if(words.Length == 2 && words[0] == "enter")
			{
				if(!Engine.Enter(argument))
				{
					Console.WriteLine("no active trigger " + argument);
				}
			}
			else if(words.Length == 0 || words.Length > 2 || words[0] == "wait" || words[0] == "enter")
			{
				Console.WriteLine("unknown command: " + line);
			}
			else if(!Engine.Tap(words[0], argument))
			{
				Console.WriteLine("no active script has " + words[0]);
			}
			// Every line, even a rejected one, is followed by one 0.1 second frame, so a scene
			// load queued by a tap takes place before the listing.
			Engine.Frame(0.1f);
			Show();
		}
	}

	static void Show()
	{
		Console.WriteLine("== " + Engine.scene);
		foreach(GameObject root in Engine.objects.Where(o => o.transform.parent == null))
		{
			Show(root.transform, "  ");
		}
	}

	static void Show(Transform shown, string indent)
	{
		// An inactive object is left out together with its whole subtree.
		if(!shown.gameObject.activeInHierarchy)
		{
			return;
		}
		Text text = shown.GetComponent<Text>();
		Button button = shown.GetComponent<Button>();
		// A label prints its text in quotes and a button its state, as in _Next [on].
		Console.WriteLine(indent + shown.name + (text != null ? " \"" + text.text + "\"" : "") + (button != null ? (button.interactable ? " [on]" : " [off]") : ""));
		for(int i = 0; i < shown.childCount; i ++)
		{
			Show(shown.GetChild(i), indent + "  ");
		}
	}
}
