using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh on the menu, with its own preferences file.</summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Global.GetInstance()?.ResetAllGlobal();
		Host.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Run("load Menu");
	}

	public void Dispose() => File.Delete(prefs);

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Program.Run(command);
	}

	/// <summary>What the commands print.</summary>
	protected static string Output(params string[] commands)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Run(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Races the saved bike from the menu, through the intro.</summary>
	protected static void Race() => Run("send SelectBike SaveBikeSelected", "wait 102", "wait 125");

	protected static BikeContol Rider => BikeContol.GetInstance();
	protected static GameObject Find(string name) => Host.Objects.First(g => g.name == name);
	protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
	protected static InstantGuiElement Element(string name) => Get<InstantGuiElement>(name);
	protected static float X(string name) => Find(name).transform.position.x;
	protected static float Z(string name) => Find(name).transform.position.z;
	protected static string Clip(string name) => Get<AudioSource>(name).clip.name;
	protected static bool Drew(string text) => Host.Drawn.Any(d => d.Contains(text));

	/// <summary>Puts the object where the bike's trigger is.</summary>
	protected static void OntoBike(string name) => Find(name).transform.position = Find("BikeCollider").transform.position;

	/// <summary>Moves the object into the trigger behind the rider, then out behind it, as if the rider passed it; gives the z it left at.</summary>
	protected static float PassTail(string name)
	{
		var moved = Find(name).transform;
		moved.position = new Vector3(moved.position.x, moved.position.y, Find("Tail").transform.position.z);
		Run("wait 1");
		moved.position = moved.position + new Vector3(0, 0, -3000);
		float left = moved.position.z;
		Run("wait 1");
		return left;
	}

	/// <summary>Runs the bike into a vehicle, with the given money.</summary>
	protected static string Crash(int money, string vehicle = "Vehicle1")
	{
		Rider.money = money;
		OntoBike(vehicle);
		return Output("wait 1");
	}
}
