// Plays the Unity host's part for the scripts in src/: builds each scene's objects as the editor would
// hold them, and turns the commands typed on standard input into clicks, pointer input, triggers and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(args);
		for (string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	// A new game: a phone when Android is given, no saved PlayerPrefs, the main menu.
	public static void Start(params string[] args)
	{
		Application.platform = args.Contains("Android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		PlayerPrefs.values.Clear();
		Engine.builder = Build;
		Run("load MainMenuScene");
	}

	// One command, then one frame.
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "click": Click(words); break;
				case "wait":
					for (int i = 1; i < Math.Round(float.Parse(words[1]) / Time.deltaTime); i++)
						Engine.Frame();
					break;
				case "press": Point(words, TouchPhase.Began); break;
				case "drag": Point(words, TouchPhase.Moved); break;
				case "release": Point(words, TouchPhase.Ended); break;
				case "enter":
				case "exit":
					GameObject.FindGameObjectWithTag("Player").SendMessage(words[0] == "enter" ? "OnTriggerStay" : "OnTriggerExit",
						GameObject.FindGameObjectWithTag(words[1]).GetComponent<Collider>());
					break;
				case "set": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
				case "prefs": Console.WriteLine(string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value))); break;
				case "load": Engine.Load(words[1]); break;
				case "show": Show(words[1]); break;
				case null: break;
				default: throw new ArgumentException("unknown command " + words[0]);
			}
			Engine.Frame();
		}
		catch (Exception e)
		{
			Console.WriteLine("error " + e.Message);
		}
	}

	// What a UI button does: the public method of the scene's CLASS component, or the static one,
	// given the Button named BUTTON where it takes one.
	static void Click(string[] words)
	{
		Type type = typeof(Slide).Assembly.GetType(words[1]);
		MethodInfo method = type.GetMethod(words[2]);
		object target = method.IsStatic ? null : Engine.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).First(c => c != null);
		object[] button = words.Length > 3 ? new object[] { GameObject.Find(words[3]).GetComponent<Button>() } : null;
		method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, button, null);
	}

	// The pointer at screen pixel X Y: the left mouse button on desktop, finger 0 on a phone.
	static void Point(string[] words, TouchPhase phase)
	{
		Vector2 position = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
		if (Application.platform == RuntimePlatform.Android)
			Input.touches.Add(new Touch { fingerId = 0, position = position, phase = phase });
		else
		{
			Input.mousePosition = position;
			Input.mouse = phase;
		}
	}

	// An object's active state, position and its components' public values; for a class of src/,
	// its static fields too (alone when no object has that name).
	static void Show(string name)
	{
		GameObject shown = Engine.scene.FirstOrDefault(o => o.name == name);
		if (shown == null)
		{
			Print(typeof(Slide).Assembly.GetType(name) ?? throw new ArgumentException("nothing named " + name), null);
			return;
		}
		Console.WriteLine($"{name}: active {shown.activeSelf}, position {shown.transform.position}");
		foreach (Component component in shown.components.Skip(1))
			Print(component.GetType(), component);
	}

	static void Print(Type type, object target)
	{
		BindingFlags flags = BindingFlags.Public | (type.Namespace == null ? BindingFlags.Static : 0) | (target == null ? 0 : BindingFlags.Instance);
		IEnumerable<string> values = type.GetFields(flags).Select(f => f.Name + "=" + f.GetValue(target)).Concat(type.GetProperties(flags)
			.Where(p => !p.DeclaringType.IsAssignableFrom(typeof(Component))).Select(p => p.Name + "=" + p.GetValue(target)));
		Console.WriteLine("  " + type.Name + ": " + string.Join(", ", values));
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject made = new GameObject(name) { tag = tag };
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}

	// Each scene with only the objects and links that the scripts look up; any other name is empty.
	static void Build(string scene)
	{
		if (scene == "MainMenuScene")
			Make("Advert").AddComponent<InGame_Advert>().advertisementImage = Make("AdvertImage", active: false);
		if (scene == "LevelSelectionScene")
		{
			Make("Camera", tag: "MainCamera").AddComponent<Camera>().gameObject.AddComponent<AudioSource>();
			for (int i = 1; i <= 8; i++)
			{
				GameObject button = Make(i.ToString());
				button.AddComponent<Image>();
				button.AddComponent<Button>();
				Make("Lock" + i, button);
			}
			LevelSelectionScene selection = Make("LevelSelection").AddComponent<LevelSelectionScene>();
			selection.loadImage = Make("LoadImage");
			selection.lockImage = Make("LockPopup");
			selection.okBtn = Make("OK", selection.lockImage);
			selection.clickSound = new AudioClip { name = "click" };
		}
		if (scene == "GamePlay")
		{
			GameObject levels = Make("Levels");
			for (int i = 1; i <= 8; i++)
			{
				GameObject level = Make("Level" + i, levels, active: false);
				GameObject bay = Make("ParkingBay" + i, level);
				Make("StopFront" + i, bay, "StopFrontCollider").AddComponent<Collider>();
				Make("StopRear" + i, bay, "StopRearCollider").AddComponent<Collider>();
				Make("Objectives" + i, level).AddComponent<Objectives2>();
			}
			Make("Camera", tag: "MainCamera").AddComponent<Camera>();
			Make("AnimalCamera", tag: "cam_animal").AddComponent<Camera>();
			GameObject vehicle = Make("Vehicle", Make("Car"), "Player");
			vehicle.transform.parent.gameObject.AddComponent<Rigidbody>();
			vehicle.AddComponent<Collider>();
			vehicle.AddComponent<LevelStatus>().levels = levels;
			Make("CageDoor").AddComponent<Slide>();
			GameplayController2 gameplay = Make("Gameplay").AddComponent<GameplayController2>();
			gameplay.levels = levels;
			gameplay.parkingImage = Make("ParkingBar").AddComponent<Image>();
			gameplay.control_panel = Make("ControlPanel");
			gameplay.time_counter = Make("LevelTimer").AddComponent<TimerPerLevel>();
			gameplay.time_counter.time = 120;
			GameObject knob = Make("JoyStick", gameplay.control_panel);
			knob.transform.position = new Vector3(2, 1, 0);
			knob.AddComponent<Collider>();
			GameObject joyStickCamera = Make("JoyStickCamera");
			joyStickCamera.transform.position = new Vector3(0, 0, -10);
			joyStickCamera.AddComponent<Camera>();
			knob.AddComponent<JoyStick>().cameraObject = joyStickCamera;
		}
	}
}
