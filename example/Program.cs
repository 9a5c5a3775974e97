// The start: builds the menu scene, then reads one command a line and runs frames, as the engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The screen lines printed last, kept so that a command prints only the lines it changed;
	/// "show" replaces it with the whole screen.
	/// </summary>
	static List<string> shown = new List<string>();

	public static void Main()
	{
		Console.WriteLine("commands: keys K1,K2 N | touch PHASE N | tilt X N | wait N | send OBJECT METHOD [ARG] | load SCENE | show | prefs");
		// Scenes must be registered before the first Load, which looks the menu up by name.
		Scenes.Register();
		Host.Load(Scenes.Menu);
		// Load only builds the scene and runs Awake, so this first frame is what runs Start before
		// any command is read.
		Host.Frame();
		// The loop ends when input ends and ReadLine returns null.
		for (string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>Runs one typed command, then prints what it changed on the screen.</summary>
	public static void Run(string line)
	{
		// RemoveEmptyEntries keeps repeated spaces from making empty words, so a blank line gives
		// no words and returns at once.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The frame count is the third word; if it is missing or not a number, no frame runs. For
		// example, "keys Space 3" gives 3, and "keys Space" gives 0, so the keys are set and
		// cleared unseen.
		int frames = words.Length > 2 && int.TryParse(words[2], out var n) ? n : 0;
		switch (words[0])
		{
			case "keys":
				// Several keys can be held at once, split on commas, and they stay held only for
				// these frames.
				Input.held.UnionWith(words[1].Split(','));
				Frames(frames);
				Input.held.Clear();
				break;
			case "touch":
				// Parsing ignores case, so "began" matches Began; a word that is no TouchPhase
				// makes Enum.Parse throw.
				Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(words[1], true) } };
				Frames(frames);
				Input.touches = new Touch[0];
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
				Frames(frames);
				Input.acceleration = new Vector3();
				break;
			case "wait":
				Frames(int.Parse(words[1]));
				break;
			case "send":
				var target = GameObject.Find(words[1]);
				// Find sees only active objects. A fourth word is typed by Argument; without one,
				// null is passed.
				if (target) target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
				else Console.WriteLine("no active object named " + words[1]);
				break;
			case "load":
				Host.Load(words[1]);
				// A frame follows the load so that the new scene's Start runs before the screen is
				// compared.
				Host.Frame();
				break;
			case "show":
				shown = Screen();
				shown.ForEach(Console.WriteLine);
				// This returns instead of breaking, so the comparison below is skipped and
				// everything is printed once.
				return;
			case "prefs":
				Console.WriteLine(File.Exists(Host.PrefsFile) ? File.ReadAllText(Host.PrefsFile).TrimEnd() : "(none saved)");
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		var now = Screen();
		// Only lines absent from the last screen are printed: a changed line shows its new form,
		// and a vanished one prints nothing. Except also drops duplicates, so two identical new
		// lines print once.
		now.Except(shown).ToList().ForEach(Console.WriteLine);
		shown = now;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame();
	}

	/// <summary>
	/// Int is tried before float, so "3" goes as an int, "3.5" as a float, "true" as a bool, and
	/// anything else as the string itself.
	/// </summary>
	static object Argument(string word) =>
		int.TryParse(word, out var i) ? i : float.TryParse(word, out var f) ? f : bool.TryParse(word, out var b) ? b : word;

	/// <summary>What the screen shows: the GUI elements, the images' fills, what OnGUI drew, the rider, the traffic, pickups and road on the rider's lane scale.</summary>
	static List<string> Screen()
	{
		var lines = new List<string>();
		// One snapshot of the active objects serves every line below, so they all describe the
		// same moment.
		var objects = Host.Objects.Where(g => g.activeInHierarchy).ToList();
		foreach (var g in objects)
		{
			var e = g.GetComponent<InstantGuiElement>();
			// Adding 0 turns a rounded -0 into 0, so "x=-0" is never printed.
			if (e) lines.Add($"{g.name}: \"{e.text.Trim()}\" {(e.style.main.enabled ? "on" : "off")} x={Math.Round(g.transform.position.x, 2) + 0}");
			var image = g.GetComponent<Image>();
			if (image) lines.Add($"{g.name}: fill {image.fillAmount:0.###}" + (image.overrideSprite ? " " + image.overrideSprite.name : ""));
		}
		lines.Add("drawn: " + string.Join(" | ", Host.Drawn));
		var models = objects.Where(g => g.name.StartsWith("Model")).Select(g => g.name);
		if (models.Any()) lines.Add("bike shown: " + string.Join(", ", models));
		var rider = BikeContol.GetInstance();
		// The rider, camera, traffic and road lines appear only while BikeContol.GetInstance
		// returns a live object.
		if (rider)
		{
			lines.Add($"rider: speed {BikeContol.speed}, fuel {rider.fuelPoints}, boost fuel {rider.BoostFuel}, money {rider.money}, distance {rider.distance}, " +
				$"lane x {rider.bike.transform.localPosition.x:0.#}, lean {rider.bikeChild.eulerAngles.z}, message \"{rider.GameOverMessage}\"");
			var camera = Camera.main;
			lines.Add($"camera: at {camera.transform.localPosition}, field of view {camera.fieldOfView}, culling {camera.cullingMask}, time scale {Time.timeScale}");
			// The distance is the bike's z less the police bike's z. At the start of the race the
			// bike is at z 4 and the police at -30, which prints 34 behind.
			lines.Add($"police: {rider.bike.transform.position.z - PoliceMovement.GetInstance().transform.position.z:0.#} behind; shield {(Global.isShieldOn ? "on" : "off")}, " +
				$"effects {(GameObject.Find("ShieldEffect1").GetComponent<Renderer>().enabled ? "shown" : "hidden")}");
			lines.Add("rain: " + GameObject.Find("Rain").GetComponent<ParticleEmitter>().particleCount + " particles, " + objects.Count(g => g.name == "Splash") + " splashes");
			var roads = objects.Where(g => g.tag == "ROAD").ToList();
			// X is given relative to the rider, and z is absolute.
			string At(GameObject g) => $"x {g.transform.position.x - rider.transform.position.x:0.#} z {g.transform.position.z:0.#}";
			// A coin counts as on the road when its x lies within half a road's width of that
			// road's centre; for the road at x 25 and 50 wide, that is x 0 to 50.
			bool OnRoad(GameObject g) => roads.Any(r => Math.Abs(g.transform.position.x - r.transform.position.x) <= r.transform.localScale.x / 2);
			lines.Add("traffic: " + string.Join(" | ", objects.Where(g => g.GetComponent<TrafficMovement>()).Select(At)));
			lines.Add("pickups: " + string.Join(" | ", new[] { "Fuel", "Boost", "Shield" }.Select(name => name.ToLower() + " " + At(GameObject.Find(name)))) +
				"; coins " + string.Join(" | ", objects.Where(g => g.tag == "MONEY" && OnRoad(g)).Select(At)));
			// A divider is printed only when its local y is above 0, so the first road's divider,
			// parked at -1000, is left out.
			lines.Add("road: " + string.Join(" | ", roads.Select(g => g.transform.FindChild("divider")).Select(d =>
				$"z {d.parent.position.z:0.#}" + (d.localPosition.y > 0 ? ", divider " + At(d.gameObject) : ""))));
		}
		return lines;
	}
}
