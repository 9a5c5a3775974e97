/*
 * Each test drives the game as a player would, by passing text commands to Program.Run through the
 * GameTest helpers, then checks scene objects, components, saved preferences and the static state
 * on BikeContol and Global. Tests start on the menu with a fresh preferences file and a seeded
 * random generator. Race tests call Race first, and assertions about the race hold only after it.
 * Some checks read what the game drew or printed, through Host.Drawn and the captured console
 * output.
 */
using System.Linq;
using System.Text.RegularExpressions;
using CustomGoogleplay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each feature of the game, run as a player would run it.</summary>
public class FeatureTests : GameTest
{
	/// <summary>
	/// Gives the names of the active objects whose names start with "Model", which are the bike
	/// models the menu is showing.
	/// </summary>
	static string[] Models() => Host.Objects.Where(g => g.name.StartsWith("Model") && g.activeSelf).Select(g => g.name).ToArray();

	[Fact]
	public void ChooseABike()
	{
		// Bike 3 is saved before the menu loads, so the menu opens on it, with its speed and
		// mileage bars at 0.4 and 0.62.
		PlayerPrefs.SetInt("currentBike", 3);
		Run("load Menu");
		Assert.Equal(new[] { "Model3" }, Models());
		Assert.Equal(0.4f, Get<Image>("SpeedFill").fillAmount, 3);
		Assert.Equal(0.62f, Get<Image>("MileageFill").fillAmount, 3);
		// From bike 3, three steps back go 2, 1 and then 5, so stepping back from the first bike
		// wraps to the last.
		Run("send SelectBike PreviousVehicle", "send SelectBike PreviousVehicle", "send SelectBike PreviousVehicle");
		Assert.Equal(new[] { "Model5" }, Models());
		// Stepping forward from bike 5 wraps to bike 1. After the save and 95 waits, the saved
		// choice still reads 3; only by 102 waits has the game scene loaded with bike 1 and its
		// stats stored.
		Run("send SelectBike nextVehicle", "send SelectBike SaveBikeSelected", "wait 95");
		Assert.Equal(new[] { "Model1" }, Models());
		Assert.Equal(3, PlayerPrefs.GetInt("currentBike"));
		Run("wait 7");
		Assert.NotNull(GameObject.Find("GamerSetup"));
		Assert.Equal(new[] { 1, 150, 3, 100 }, new[] { "currentBike", "SpeedLimit", "Mileage", "MaxSpeed" }.Select(PlayerPrefs.GetInt));
		// Bike 3 is marked owned, so two steps forward from the saved bike 1 reach it and it can
		// be raced, and its fuel burn is 1.8.
		PlayerPrefs.SetInt("BikeNumber3", 1);
		Run("load Menu", "send SelectBike nextVehicle", "send SelectBike nextVehicle", "send SelectBike SaveBikeSelected", "wait 102");
		Assert.Equal(1.8f, Rider.fuelBurn);
	}

	[Fact]
	public void BuyABike()
	{
		// With 30000 against a 40000 price, the purchase is refused: the bike stays locked and no
		// money is taken. At 45000 it goes through and leaves 5000.
		PlayerPrefs.SetInt("Money", 30000);
		Run("send SelectBike nextVehicle", "send SelectBike unlockBike");
		Assert.Equal("BUY 40000", Element("UnlockButton").text);
		Assert.True(Element("LockIcon").style.main.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("BikeNumber2"));
		Assert.Equal(30000, PlayerPrefs.GetInt("Money"));
		PlayerPrefs.SetInt("Money", 45000);
		Run("send SelectBike unlockBike");
		Assert.Equal(1, PlayerPrefs.GetInt("BikeNumber2"));
		Assert.Equal(5000, PlayerPrefs.GetInt("Money"));
		Assert.False(Element("LockIcon").style.main.enabled);
		Assert.False(Element("UnlockButton").style.main.enabled);
	}

	[Fact]
	public void RaceIntroShowsFourScreensThenStarts()
	{
		Run("send SelectBike SaveBikeSelected", "wait 103");
		Assert.Equal("BackgroundMusic", Clip("BackGroundMusic"));
		// Select is lazy, so the four 30-step waits run only when ToArray enumerates it in the
		// assertion below. Each pass records the single Screen object sitting at x 0 before the
		// wait.
		var shown = new[] { "Screen1", "Screen2", "Screen3", "Screen4" }.Select(screen =>
		{
			var inView = Host.Objects.Where(g => g.name.StartsWith("Screen") && g.transform.localPosition.x == 0).Select(g => g.name).Single();
			Run("wait 30");
			return inView;
		});
		Assert.Equal(new[] { "Screen1", "Screen2", "Screen3", "Screen4" }, shown.ToArray());
		Assert.True(Global.GameStarted);
		Assert.Null(GameObject.Find("GameStart123"));
	}

	[Fact]
	public void RideThrottleSteerAndBrake()
	{
		Race();
		Run("keys up 30");
		// Thirty steps of throttle bring the bike to 105, which the speed label shows as "105
		// Kmph".
		Assert.Equal(105, BikeContol.speed);
		Assert.Equal("105 Kmph", Element("Speed").text.Trim());
		Assert.True(Rider.transform.position.z > 0);
		Assert.Equal(Rider.distance + " m", Element("Distance").text.Trim());
		// At least one drawn rotation differs from the resting -90, so the drawing moves once the
		// bike has speed.
		Assert.Contains(Host.Drawn, d => d.StartsWith("rotated ") && d != "rotated -90");
		// Steering costs speed (105 drops to 64) and moves the bike 0.7 per step, so 5 steps give
		// -3.5 and a lean. A tilt of 0.5 for 5 steps brings it back to 0.
		Run("keys left 5");
		Assert.Equal(64, BikeContol.speed);
		Assert.Equal(-3.5f, Rider.bike.transform.localPosition.x, 3);
		Assert.True(Rider.bikeChild.eulerAngles.z > 0);
		Run("tilt 0.5 5");
		Assert.Equal(0, Rider.bike.transform.localPosition.x, 3);
		Run("keys up 5", "keys down 1");
		Assert.Equal(49, BikeContol.speed);
	}

	[Fact]
	public void UpdateSpeedRaisesMaxSpeedEveryTenSeconds()
	{
		Race();
		// After 320 throttle steps MaxSpeed is still 100. Twenty more steps raise it by 30, to
		// 130.
		Run("keys up 320");
		Assert.Equal(100, Rider.MaxSpeed);
		Run("keys up 20");
		Assert.Equal(130, Rider.MaxSpeed);
	}

	[Fact]
	public void FuelBurnsShowsLowAndRefuels()
	{
		Race();
		float fuel = Rider.fuelPoints;
		// Ten waits burn 30 fuel. The gauge fills at fuel × 0.0001, so a full 10000 gives 1.
		Run("wait 10");
		Assert.Equal(fuel - 30, Rider.fuelPoints);
		Assert.Equal(Rider.fuelPoints * 0.0001f, Get<Image>("FuelGauge").fillAmount, 4);
		// The low-fuel text sits off-screen at x 10000 until fuel reaches 1990, and then it is at
		// x 0.
		Assert.Equal(10000, X("LowFuelText"));
		Rider.fuelPoints = 1990;
		Run("wait 1");
		Assert.Equal(0, X("LowFuelText"));
		OntoBike("Fuel");
		Run("wait 1");
		// Two waits at 3 each burn 6, and the pickup adds 2000, giving 1990 - 6 + 2000 = 3984. The
		// pickup itself is moved more than 5000 ahead.
		Assert.Equal(1990 - 6 + 2000, Rider.fuelPoints);
		Assert.True(Drew("ReFueled"));
		Assert.True(Z("Fuel") > 5000);
		Run("keys up 5");
		// With 3 fuel left, two throttle steps run the tank dry: the engine sound switches to
		// Decelerate and the run ends with "Out of fuel!".
		Rider.fuelPoints = 3;
		Assert.Contains("plays Decelerate", Output("keys up 2"));
		Assert.Equal("Out of fuel!", Rider.GameOverMessage);
	}

	[Fact]
	public void SteeringToTheLaneThatShowGivesPicksUpTheFuel()
	{
		Race();
		Run("keys up 60");
		// The show command prints the fuel pickup's lane as "fuel x <number> z". Each left step
		// moves 0.7, so a lane at -14 takes 20 steps of up,left. After that, 150 throttle steps
		// reach the pickup.
		float lane = float.Parse(Regex.Match(Output("show"), @"fuel x (-?[\d.]+) z").Groups[1].Value);
		Run($"keys up,left {(int)(-lane / 0.7f)}");
		Assert.Contains("label ReFueled", Output("keys up 150"));
	}

	[Fact]
	public void CoinsAddUpAndOvertakesPay()
	{
		Race();
		// The coin holder is put 20 ahead of the rider, so 60 throttle steps collect its coins for
		// 40. Each collected coin is moved aside to a local x beyond 1000.
		Find("MoneyHolder1").transform.position = new Vector3(0, 5, Rider.transform.position.z + 20);
		Run("keys up 60");
		Assert.Equal(40, Rider.money);
		Assert.True(Drew("label +40"));
		Assert.True(Find("Coin").transform.localPosition.x > 1000);
		Run("wait 60");
		var bike = Find("BikeCollider").transform.position;
		// A vehicle coming the other way (speed -1), placed 6 to the side and 30 ahead, is passed
		// close and pays 50 with "Narrow Escape", bringing money from 40 to 90.
		Get<TrafficMovement>("Vehicle1").speed = -1;
		Find("Vehicle1").transform.position = new Vector3(bike.x + 6, 5, bike.z + 30);
		Run("wait 20");
		Assert.Equal(90, Rider.money);
		Assert.True(Drew("Narrow Escape"));
		// A vehicle going the same way, 6 to the other side and 8 behind, pays 25 more, bringing
		// money to 115.
		Get<TrafficMovement>("Vehicle2").speed = 1;
		Find("Vehicle2").transform.position = new Vector3(bike.x - 6, 5, Rider.bike.transform.position.z - 8);
		Run("wait 20");
		Assert.Equal(115, Rider.money);
	}

	[Fact]
	public void NitroBoostsSpeedAndPullsTheCameraBack()
	{
		Race();
		OntoBike("Boost");
		Run("wait 1");
		// The nitro pickup gives 500 boost fuel, and the pickup is moved more than 3000 ahead.
		Assert.Equal(500, Rider.BoostFuel);
		Assert.True(Drew("Nitrous"));
		Assert.True(Z("Boost") > 3000);
		// Thirty boosted throttle steps use 30 boost fuel. They reach 155 rather than the 105 of
		// plain throttle, turn on both booster emitters, and pull the camera back past z -7.
		Run("keys up 30");
		Assert.Equal(470, Rider.BoostFuel);
		Assert.Equal("155 Kmph", Element("Speed").text.Trim());
		Assert.True(Rider.boosterEffect.enableEmission && Rider.boosterEffect2.enableEmission);
		Assert.True(Find("MainCamera").transform.localPosition.z < -7);
	}

	[Fact]
	public void ShieldStopsACrashThenWarnsAndEnds()
	{
		Race();
		OntoBike("Shield");
		Run("wait 1");
		Assert.True(Global.isShieldOn);
		Assert.True(Get<Renderer>("ShieldEffect1").enabled && Get<Animation>("ShieldEffect2").isPlaying);
		Assert.True(Drew("SHIELD"));
		// Under the shield a crash does not end the run. The shield effect then grows to at least
		// 2.5 near its end, shrinks below 2 as a warning, and switches off about 700 steps after
		// the pickup.
		Crash(0);
		Assert.False(Rider.isGameOver);
		Run("keys up 495");
		Assert.True(Find("ShieldEffect1").transform.localScale.x >= 2.5f);
		Run("keys up 10");
		Assert.True(Find("ShieldEffect1").transform.localScale.x < 2);
		Run("keys up 190");
		Assert.False(Global.isShieldOn);
		Assert.False(Get<Renderer>("ShieldEffect2").enabled);
	}

	[Fact]
	public void CrashEndsTheRunAndSavesTheScoreOnce()
	{
		Race();
		// With 500 money the crash is not followed by an offer to revive. The run ends at once
		// with a collision sound, an interstitial ad request and a bonus of 10 to 50.
		var said = Crash(500);
		Assert.Equal("SMASHED!!", Rider.GameOverMessage);
		Assert.InRange(Rider.bonus, 10, 50);
		Assert.Contains("plays Collision", said);
		Assert.Contains("interstitial asked for", said);
		Run("wait 60");
		Assert.Equal("MenuSelectMusic", Clip("BackGroundMusic"));
		Assert.True(Find("BikeCollider").transform.localPosition.z > 50);
		Assert.True(X("EndScreen") <= 0);
		// The total is bonus + money + distance / 10. Money started at 0 in the fresh preferences,
		// so CurrentScore, Money and HighScore all equal the total, and it counts as a new high
		// score.
		int total = Rider.bonus + Rider.money + Rider.distance / 10;
		Assert.Equal("Total     $ " + total, Element("ScoreTotal").text);
		Assert.Equal(new[] { total, total, total }, new[] { "CurrentScore", "Money", "HighScore" }.Select(PlayerPrefs.GetInt));
		Assert.True(Element("NewHighScoreIcon").style.main.enabled);
		Assert.True(Element("HighScore").style.main.enabled);
		Assert.Equal("HighScore   $ " + total, Element("HighScore").text);
	}

	[Fact]
	public void ResurrectChargesAndShieldsTheRider()
	{
		Race();
		var start = Rider.bike.transform.localPosition;
		// With 2000 money a revival is offered at 500. The q key pays it (leaving 1500), puts the
		// bike back at its starting x and resumes the music. It also gives a shield that is on
		// after 130 waits and off 60 later. No score is saved.
		Crash(2000);
		Run("wait 20");
		Assert.True(Rider.showResurrectGUI);
		Assert.Equal("Resurrect with 500 points", Element("ResurrectText").text);
		Assert.True(X("ResurrectPanel") < 1);
		Assert.False(Rider.showInstantGUI);
		Run("keys q 1");
		Assert.Equal(1500, Rider.money);
		Assert.False(Rider.isGameOver);
		Assert.Equal(start.x, Rider.bike.transform.localPosition.x);
		Assert.False(Rider.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("BackgroundMusic", Clip("BackGroundMusic"));
		Run("wait 130");
		Assert.True(Global.isShieldOn);
		Run("wait 60");
		Assert.False(Global.isShieldOn);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentScore"));
	}

	[Fact]
	public void PoliceBustsARiderWhoStandsStill()
	{
		Race();
		// A rider who stands still is not caught after 250 waits, though the bust bar has started
		// to fill. After 500 waits the run ends with "BUSTED!!".
		Run("wait 250");
		Assert.False(Rider.isGameOver);
		Assert.True(Get<Image>("BustFill").fillAmount > 0);
		Run("wait 250");
		Assert.Equal("BUSTED!!", Rider.GameOverMessage);
		Assert.True(Rider.isGameOver && Rider.showInstantGUI);
		Run("wait 60");
		Assert.Equal("MenuSelectMusic", Clip("BackGroundMusic"));
		Assert.True(X("EndScreen") <= 0);
	}

	[Fact]
	public void TrafficSpawnsSpacedInLanesAndMoves()
	{
		// The intro prints a "position is <z>" line for each of the 6 spawned vehicles. Zip pairs
		// each z with the one before it, so every gap must equal DistanceBetweenVehicles.
		var spawned = Output("send SelectBike SaveBikeSelected", "wait 103").Split('\n').Where(l => l.StartsWith("position is "))
			.Select(l => float.Parse(l.Split(' ')[2])).ToArray();
		Assert.Equal(6, spawned.Length);
		Assert.All(spawned.Skip(1).Zip(spawned), p => Assert.Equal(Global.DistanceBetweenVehicles, p.First - p.Second));
		var vehicles = Enumerable.Range(1, 6).Select(i => Get<TrafficMovement>("Vehicle" + i)).ToArray();
		foreach (var v in vehicles)
		{
			float z = v.transform.position.z;
			Run("wait 1");
			// One wait moves a vehicle by its speed along z. Vehicles with positive speed keep to
			// local x -37..-23 facing 0°, and those with negative speed keep to -12..2 facing
			// 180°.
			Assert.Equal(z + v.speed, v.transform.position.z, 3);
			if (v.speed > 0)
				Assert.True(v.transform.localPosition.x >= -37 && v.transform.localPosition.x <= -23 && v.transform.eulerAngles.y == 0);
			else
				Assert.True(v.transform.localPosition.x >= -12 && v.transform.localPosition.x <= 2 && v.transform.eulerAngles.y == 180);
		}
		Assert.Contains(vehicles, v => v.speed == 3);
		Assert.Contains(vehicles, v => v.speed == -2);
	}

	[Fact]
	public void EndlessRoadRecyclesWhatTheRiderLeavesBehind()
	{
		Race();
		// Passing the tail sends a road piece to a fixed z: Road1 to 5000 and Road2 to 7000. The
		// coin holder goes 2500 to 2999 ahead with its coins at local x 2 to 46. A boost goes
		// 10000 to 19999 past where it left, in one of two x bands.
		PassTail("Road1");
		Assert.Equal(5000, Z("Road1"));
		PassTail("Road2");
		Assert.Equal(7000, Z("Road2"));
		PassTail("MoneyHolder1");
		Assert.InRange(Z("MoneyHolder1"), 2500, 2999);
		Assert.All(Find("MoneyHolder1").transform.Cast<Transform>(), coin => Assert.InRange(coin.localPosition.x, 2, 46));
		float left = PassTail("Boost");
		Assert.InRange(Z("Boost") - left, 10000, 19999);
		Assert.True(X("Boost") is >= 5 and <= 18 or >= 31 and <= 44);
		float last = Global.lastPositionforTraffic;
		PassTail("Vehicle1");
		// A passed vehicle is placed one spacing beyond the last traffic position.
		Assert.Equal(last + Global.DistanceBetweenVehicles, Z("Vehicle1"));
	}

	[Fact]
	public void CameraViewsFlashAndPause()
	{
		Race();
		var camera = Get<Camera>("MainCamera");
		// The t key cycles the field of view through three settings, 27 then 25 and back to 27
		// after three presses.
		Assert.Equal(27, camera.fieldOfView);
		Run("keys t 1", "wait 1");
		Assert.Equal(25, camera.fieldOfView);
		Run("keys t 1", "wait 1", "keys t 1", "wait 1");
		Assert.Equal(27, camera.fieldOfView);
		// The f key sets the culling mask to 256 for a few waits and then back to -1. Over 60
		// waits it flashes 4 to 6 more times.
		Run("keys f 1");
		Assert.Equal(256, camera.cullingMask);
		Run("wait 3");
		Assert.Equal(-1, camera.cullingMask);
		var flashes = Enumerable.Range(0, 60).Count(_ => { Run("wait 1"); return camera.cullingMask == 256; });
		Assert.InRange(flashes, 4, 6);
		Run("keys r 1");
		Assert.NotEqual(0, camera.transform.eulerAngles.y);
		// Pause sets the time scale to 0, so traffic stops moving; resuming sets it to 1.1. The
		// button sprite switches between play and pause.
		Run("send MainCamera tootglePausePlay");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("PlaySprite", Get<Image>("PauseButton").overrideSprite.name);
		float z = Z("Vehicle1");
		Run("wait 10");
		Assert.Equal(z, Z("Vehicle1"));
		Run("send MainCamera tootglePausePlay");
		Assert.Equal(1.1f, Time.timeScale);
		Assert.Equal("PauseSprite", Get<Image>("PauseButton").overrideSprite.name);
	}

	[Fact]
	public void RainTurnsHighEnergyDropsIntoSplashes()
	{
		Run("send SelectBike SaveBikeSelected", "wait 103");
		// Rain drops with energy 4 and 9 leave splashes at z 110 and 140.
		Assert.Equal(new[] { 4f, 9f }, Get<ParticleEmitter>("Rain").particles.Select(p => p.energy));
		Assert.Equal(new[] { 110f, 140f }, Host.Objects.Where(g => g.name == "Splash").Select(g => g.transform.position.z));
	}

	[Fact]
	public void RateMeOpensTheStorePage()
	{
		// The rate-me message prints an open command for the store page.
		Assert.Contains("open market://details?id=com.example.bikerider", Output("send GlobalBikeInfo myCustomRateMe"));
	}

	[Fact]
	public void PlayGamesPostsANewHighScoreAndShowsIt()
	{
		// The local user is already signed in, so a new high score from the crash is posted. On
		// the menu there is exactly one login object, and the leaderboard command prints that
		// score.
		Assert.True(Social.localUser.authenticated);
		Race();
		Crash(500);
		int high = PlayerPrefs.GetInt("HighScore");
		Run("load Menu");
		Assert.Single(Host.Objects, g => g.name == "GooglePlayLogin");
		Assert.Contains("leaderboard " + GPGSIDs.leaderboard_topscore + ": top score " + high, Output("send GooglePlayLogin MyCustomLoadLeaderBoard"));
	}

	[Fact]
	public void NewRaceStartsFreshAfterReset()
	{
		Race();
		Crash(500);
		// Resetting the globals hides the high-score marks. Reloading the Initial scene restores
		// the intro, full fuel and a live rider, and the race starts again after 125 waits.
		Run("wait 60", "send Global ResetAllGlobal");
		Assert.False(Element("HighScore").style.main.enabled);
		Assert.False(Element("NewHighScoreIcon").style.main.enabled);
		Run("load Initial");
		Assert.False(Global.GameStarted);
		Assert.NotNull(GameObject.Find("Screen1"));
		Assert.Equal(10000, Rider.fuelPoints);
		Assert.False(Rider.isGameOver);
		Run("wait 125");
		Assert.True(Global.GameStarted);
	}
}
