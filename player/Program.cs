// The start: a console player that loads a scene, runs its frames and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		// The first argument names the scene, "Game" by default. After that each input line is one
		// command, until input ends or a line reads "quit".
		Start(args.Length > 0 ? args[0] : "Game");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Do(line);
	}

	public static void Start (string scene) {
		// The culture is fixed, so "0.5" parses in tilt and run, and numbers print the same on any
		// machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityEngine.Random.InitState(16);
		Engine.scenes["Game"] = Scenes.Game;
		Engine.scenes["CutsceneSample"] = Scenes.CutsceneSample;
		// Loading goes through Do, so an unregistered scene name only prints a message.
		Do("load " + scene);
	}

	public static void Do (string line) {
		// Splits at the first space only: "click Close Help" keeps "Close Help" as the name.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "click": Send(arg, "OnClick", null); break;
		case "press": Send(arg, "OnPress", true); break;
		case "release": Send(arg, "OnPress", false); break;
		case "tilt":
			if (float.TryParse(arg, out float x))
				Input.acceleration = new Vector3(x, 0, 0);
			else
				Console.WriteLine("not a number: " + arg);
			break;
		case "hold":
		case "let":
			// Enum.TryParse also accepts numbers such as "7" that match no KeyCode; IsDefined
			// rejects those.
			if (!Enum.TryParse(arg, out KeyCode key) || !Enum.IsDefined(key))
				Console.WriteLine("unknown key: " + arg);
			else if (words[0] == "hold")
				Input.held.Add(key);
			else
				Input.held.Remove(key);
			break;
		case "run":
			if (!float.TryParse(arg, out float seconds))
				Console.WriteLine("not a number: " + arg);
			// Each step is 1/60 s: "run 2.5" gives 150 frames, and "run 0.01" rounds 0.6 up to one
			// frame. A bad number leaves seconds at 0, so no frames run.
			for (int i = 0; i < Math.Round(seconds * 60); i++)
				Engine.Frame(1 / 60f);
			break;
		case "show": Show(); break;
		case "load":
			if (!Engine.scenes.ContainsKey(arg)) {
				Console.WriteLine("unknown scene: " + arg);
				break;
			}
			Engine.Load(arg);
			// One frame runs at once, so the new objects get Awake, Start and a first Update
			// before the next command.
			Engine.Frame(1 / 60f);
			break;
		case "": break;
		default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>Active, with no disabled UIPanel above it.</summary>
	static bool Visible (GameObject o) {
		// A disabled UIPanel on the object or on any parent hides it, even when the object itself
		// is active.
		for (var t = o.transform; t != null; t = t.parent) {
			var panel = t.GetComponent<UIPanel>();
			if (panel && !panel.enabled)
				return false;
		}
		return o.activeInHierarchy;
	}

	/// <summary>To the visible button or label of that name, as NGUI sends them.</summary>
	static void Send (string name, string message, object arg) {
		// The first match in scene order wins. SendMessage then calls the method on each of its
		// MonoBehaviours.
		var target = Engine.objects.FirstOrDefault(o => o.name == name && (o.GetComponent<UIButton>() || o.GetComponent<UILabel>()) && Visible(o));
		if (target)
			target.SendMessage(message, arg);
		else
			Console.WriteLine("no visible " + name);
	}

	static void Show () {
		var camera = Camera.main;
		Console.WriteLine("camera: " + (camera ? camera.name + " " + camera.transform.position : "none"));
		Console.WriteLine("time scale: " + Time.timeScale.ToString("F2"));
		var gray = camera ? camera.GetComponent<GrayscaleEffect>() : null;
		if (gray)
			Console.WriteLine("grayscale: " + gray.Power.ToString("F2"));
		Console.WriteLine("ambient light: " + RenderSettings.ambientLight);
		if (BannerView.shown != null)
			Console.WriteLine("ad banner: " + BannerView.shown);
		foreach (var o in Engine.objects.Where(Visible)) {
			var label = o.GetComponent<UILabel>();
			if (label)
				Console.WriteLine("label " + o.name + ": " + label.text + (label.color.Equals(Color.white) ? "" : " " + label.color));
			if (o.GetComponent<UIButton>())
				Console.WriteLine("button " + o.name);
		}
		// The list is emptied first, so only what this OnGUI pass draws is printed.
		GUILayout.text.Clear();
		Engine.Send("OnGUI");
		foreach (var text in GUILayout.text)
			Console.WriteLine("gui: " + text);
		// Renderers are listed by activeInHierarchy alone, without the panel check used above.
		// Zero texture offsets are left out.
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			var r = o.GetComponent<Renderer>();
			Vector2 offset = r ? r.material.mainTextureOffset : default;
			if (r)
				Console.WriteLine(o.name + " " + o.transform.position + (r.enabled ? "" : " (off)")
					+ (offset.x == 0 && offset.y == 0 ? "" : " texture offset " + offset));
		}
	}
}
