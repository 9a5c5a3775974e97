// The engine's part for the two scenes: each object with the components and field values the scripts read,
// as Unity's editor would set them. Art is blank named placeholders.
using CustomGoogleplay;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The race scene is registered and loaded under the name "Initial".
	/// </summary>
	public const string Menu = "Menu", Race = "Initial";

	public static void Register()
	{
		Host.AddScene(Menu, BuildMenu);
		Host.AddScene(Race, BuildRace);
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		// The parent is set before localPosition because setting a parent keeps the world
		// position; the other order would subtract the parent's position from the coordinates
		// given.
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>A trigger box of the given size.</summary>
	static GameObject Box(GameObject g, float x, float y, float z)
	{
		// Overlap checks use only this object's own localScale as the box size, since parents do
		// not scale it.
		g.AddComponent<Collider>();
		g.transform.localScale = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A blank asset that carries only its name, so printed output can tell which sprite or clip is
	/// in use.
	/// </summary>
	static T Art<T>(string name) where T : Object, new() => new T { name = name };

	static T Element<T>(string name, float x, GameObject parent = null, string text = "", bool enabled = true) where T : InstantGuiElement
	{
		var e = Make(name, x, 0, 0, parent).AddComponent<T>();
		e.text = text;
		// This flag is what Program prints as on or off for the element.
		e.style.main.enabled = enabled;
		return e;
	}

	static Image Fill(string name, float amount)
	{
		var image = Make(name, 0, 0, 0).AddComponent<Image>();
		image.fillAmount = amount;
		return image;
	}

	static void BuildMenu()
	{
		// The menu holds all five bike models at the origin; Program lists whichever are active as
		// the bike shown.
		var select = Make("SelectBike", 0, 0, 0).AddComponent<SelectBike>();
		select.bike1 = Make("Model1", 0, 0, 0);
		select.bike2 = Make("Model2", 0, 0, 0);
		select.bike3 = Make("Model3", 0, 0, 0);
		select.bike4 = Make("Model4", 0, 0, 0);
		select.bike5 = Make("Model5", 0, 0, 0);
		select.SpeedFill = Fill("SpeedFill", 0).gameObject;
		select.MileageFill = Fill("MileageFill", 0).gameObject;
		select.Instructions = Element<InstantGuiWindow>("Instructions", 0, text: "Choose your bike").gameObject;
		select.LockIcon = Element<InstantGuiElement>("LockIcon", 0).gameObject;
		select.UnlockButton = Element<InstantGuiButton>("UnlockButton", 0).gameObject;
		Make("GlobalBikeInfo", 0, 0, 0).AddComponent<GlobalBikeInfo>();
		Make("GooglePlayLogin", 0, 0, 0).AddComponent<MainGui>();
	}

	static void BuildRace()
	{
		// The rider: GamerSetup moves; its bike keeps the lanes (local x -29..27.5) and carries the BIKE trigger.
		var rider = Make("GamerSetup", 20, 0, 0);
		// With drag 0.5, each physics step multiplies the rider's velocity by 1 - 0.5 × 0.02 =
		// 0.99 at time scale 1.
		rider.AddComponent<Rigidbody>().drag = 0.5f;
		var control = rider.AddComponent<BikeContol>();
		var gauge = rider.AddComponent<FuelGuage>();
		gauge.speedOMeterDial = Art<Texture2D>("SpeedometerDial");
		gauge.speedOMeterPointer = Art<Texture2D>("SpeedometerPointer");
		var bike = Make("Bike", 0, 5, 4, rider);
		control.bike = bike.AddComponent<Rigidbody>();
		// The bike is kinematic, so physics leaves it alone and it moves only with the rider it is
		// parented to.
		control.bike.isKinematic = true;
		control.bikeChild = bike.transform;
		// The 2 by 2 by 4 box sits at the bike's world point (20, 5, 4). Overlaps between
		// colliders under the same root are skipped, so it never triggers on the rider's own Tail.
		var crash = Box(Make("BikeCollider", 0, 0, 0, bike, "BIKE"), 2, 2, 4).AddComponent<CheckIfBikeCollided>();
		crash.BikeObject = bike.transform;
		crash.GamerSetupObject = rider;
		// Prefab takes these models out of the scene, so they are neither shown nor found until
		// Instantiate copies one back in.
		crash.BikeToBeInstantiated1 = Host.Prefab(new GameObject("Model1")).transform;
		crash.BikeToBeInstantiated2 = Host.Prefab(new GameObject("Model2")).transform;
		crash.BikeToBeInstantiated3 = Host.Prefab(new GameObject("Model3")).transform;
		crash.BikeToBeInstantiated4 = Host.Prefab(new GameObject("Model4")).transform;
		crash.BikeToBeInstantiated5 = Host.Prefab(new GameObject("Model5")).transform;
		control.boosterEffect = Make("Booster1", -1, 0, -2, bike).AddComponent<ParticleSystem>();
		control.boosterEffect2 = Make("Booster2", 1, 0, -2, bike).AddComponent<ParticleSystem>();
		// The TAIL trigger behind the rider spans the road, so everything the rider leaves behind leaves it.
		var tail = Box(Make("Tail", 5, 5, -40, rider, "TAIL"), 100, 20, 2);
		tail.AddComponent<UpdateRoad>();

		// The MainCamera tag is what lets Camera.main find this camera.
		var camera = Make("MainCamera", 0, -8.5f, -6.5f, rider, "MainCamera");
		camera.AddComponent<Camera>();
		var view = camera.AddComponent<MoveCamera>();
		view.bikeTail = tail.transform;
		var pause = Fill("PauseButton", 1);
		view.pauseButton = pause.gameObject.AddComponent<Button>();
		// The pause button starts with its fill at 1 and shows the pause sprite.
		view.pauseSprite = pause.overrideSprite = Art<Sprite>("PauseSprite");
		view.playSprite = Art<Sprite>("PlaySprite");
		control.Camera = camera.transform;

		// The HUD; panels wait off screen at x 1 and slide in.
		control.moneyUIObject = Element<InstantGuiInputText>("Money", 0).gameObject;
		control.speedUIObject = Element<InstantGuiInputText>("Speed", 0).gameObject;
		control.distanceUIObject = Element<InstantGuiInputText>("Distance", 0).gameObject;
		// It starts at x 10000, unlike the other HUD elements, which sit at 0 or 1.
		control.LowFuelText = Element<InstantGuiElement>("LowFuelText", 10000, text: "Low fuel").gameObject;
		control.ResurrectGUI = Element<InstantGuiElement>("ResurrectPanel", 1).gameObject;
		control.ResurrectGUIText = Element<InstantGuiInputText>("ResurrectText", 0, control.ResurrectGUI).gameObject;
		control.InstantGUIElement = Element<InstantGuiElement>("EndScreen", 1).gameObject;
		control.Score_money = Element<InstantGuiInputText>("ScoreMoney", 0, control.InstantGUIElement).gameObject;
		control.Score_bonus = Element<InstantGuiInputText>("ScoreBonus", 0, control.InstantGUIElement).gameObject;
		control.Score_DistanceBonus = Element<InstantGuiInputText>("ScoreDistanceBonus", 0, control.InstantGUIElement).gameObject;
		control.Score_TotalScore = Element<InstantGuiInputText>("ScoreTotal", 0, control.InstantGUIElement).gameObject;
		// The high score starts disabled. Global is given this same object below, so both scripts
		// act on one element.
		control.HighScore = Element<InstantGuiInputText>("HighScore", 0, control.InstantGUIElement, enabled: false).gameObject;

		var global = Make("Global", 0, 0, 0).AddComponent<Global>();
		global.newHighScoreIcon = Element<InstantGuiElement>("NewHighScoreIcon", 0, control.InstantGUIElement, enabled: false).gameObject;
		global.HighScore = control.HighScore;

		var audio = Make("AudioPlayer", 0, 0, 0);
		audio.AddComponent<AudioSource>();
		var player = audio.AddComponent<AudioPlayer>();
		player.Accelerate = Art<AudioClip>("Accelerate");
		player.Decelerate = Art<AudioClip>("Decelerate");
		player.Collision = Art<AudioClip>("Collision");
		player.TyreSqueak = Art<AudioClip>("TyreSqueak");
		player.CoinCollect = Art<AudioClip>("CoinCollect");
		player.FuelCollect = Art<AudioClip>("FuelCollect");
		player.MenuSelectMusic = Art<AudioClip>("MenuSelectMusic");
		player.BackgroundMusic = Art<AudioClip>("BackgroundMusic");
		// This field differs from the clip field BackgroundMusic only by the case of one letter:
		// this one is an object with its own AudioSource.
		player.BackGroundMusic = Make("BackGroundMusic", 0, 0, 0, audio);
		player.BackGroundMusic.AddComponent<AudioSource>();

		var intro = Make("GameStart123", 0, 0, 0);
		var start = intro.AddComponent<GameStart123>();
		start.screen1 = Element<InstantGuiElement>("Screen1", 0, intro).gameObject;
		start.screen2 = Element<InstantGuiElement>("Screen2", 0, intro).gameObject;
		start.screen3 = Element<InstantGuiElement>("Screen3", 0, intro).gameObject;
		start.screen4 = Element<InstantGuiElement>("Screen4", 0, intro).gameObject;
		// The intro destroys itself; DestroyTree also takes its four screen children with it.
		start.GameObjectToDestroy = intro;

		// The police bike shares the bike's height of y 5 and starts 34 behind it on z.
		var police = Make("PoliceBike", 25, 5, -30);
		var chase = police.AddComponent<PoliceMovement>();
		police.AddComponent<AudioSource>();
		// Both fields point at the one bike transform.
		chase.Bike = chase.userBike = bike.transform;
		chase.Siren = Art<AudioClip>("Siren");
		chase.BustFillImage = Fill("BustFill", 0).gameObject;

		// Traffic: each vehicle's parent puts its oncoming lanes (local x -12..2) at road x 33..47 and its
		// onward lanes (-37..-23) at 8..22; the OVERTAKE trigger reaches the lanes beside it.
		for (int i = 1; i <= 6; i++)
		{
			// Each vehicle sits at world x 45 (its parent's 45 plus local 0) and at y 5, so its
			// box can meet the BikeCollider at y 5.
			var vehicle = Box(Make("Vehicle" + i, 0, 5, 0, Make("Traffic" + i, 45, 0, 0), "VEHICLE"), 4, 2, 8);
			vehicle.AddComponent<TrafficMovement>();
			// The Overtake box, 14 wide, meets the 2-wide BikeCollider when their x values differ
			// by less than (14 + 2) / 2 = 8. Its own vehicle is ignored because both share one
			// root.
			Box(Make("Overtake", 0, 0, 0, vehicle, "OVERTAKE"), 14, 2, 8);
		}

		// Road pieces of 2000 along road x 0..50, each with a divider between the two lane groups.
		for (int i = 0; i < 2; i++)
		{
			// The roads are centred on z 1000 and 3000 and are 2000 long, so together they cover z
			// 0 to 4000 and x 0 to 50.
			var road = Box(Make("Road" + (i + 1), 25, 0, 1000 + 2000 * i, tag: "ROAD"), 50, 2, 2000);
			// The first divider's local y of -1000 keeps it far out of reach of every trigger. The
			// second sits at a positive y; since |5 - 5.603911| × 2 ≈ 1.2 is under 4, it can
			// overlap the BikeCollider.
			Box(Make("divider", 2.5f, i == 0 ? -1000 : 5.603911f, 0, road, "VEHICLE"), 11, 2, 40).AddComponent<UpdateDivider>();
		}

		for (int i = 0; i < 2; i++)
		{
			// Holders sit at z 300 and 1100. Each has four coins at world x 20, spaced 10 apart
			// around it; for the first, that is z 285, 295, 305 and 315.
			var holder = Box(Make("MoneyHolder" + (i + 1), 0, 5, 300 + 800 * i, tag: "MONEYHOLDER"), 100, 2, 40);
			for (int j = 0; j < 4; j++)
				Box(Make("Coin", 20, 0, -15 + 10 * j, holder, "MONEY"), 2, 2, 2);
		}

		// Fuel and Shield carry scripts here, while Boost is only a tagged trigger box.
		Box(Make("Fuel", 10, 5, 500, tag: "FUEL"), 3, 3, 3).AddComponent<UpdateFuel>();
		Box(Make("Boost", 35, 5, 900, tag: "BOOST"), 3, 3, 3);
		var shield = Box(Make("Shield", 15, 5, 300, tag: "SHIELD"), 3, 3, 3).AddComponent<UpdateShield>();
		shield.ShieldEffect1 = Make("ShieldEffect1", 0, 0, 0, bike);
		shield.ShieldEffect2 = Make("ShieldEffect2", 0, 0, 0, bike);
		foreach (var effect in new[] { shield.ShieldEffect1, shield.ShieldEffect2 })
		{
			effect.AddComponent<Animation>();
			// Both shield effects start with their renderers off; Program reports ShieldEffect1's
			// renderer as shown or hidden.
			effect.AddComponent<Renderer>().enabled = false;
		}

		// The fuel gauge image starts full, at fill 1.
		Fill("FuelGauge", 1).gameObject.AddComponent<updateFuelUI>();

		var rain = Make("Rain", 25, 40, 100);
		// The emitter starts with these four fixed particles and emits none of its own, so
		// Program's count starts at 4.
		rain.AddComponent<ParticleEmitter>().particles = new[]
		{
			new Particle { energy = 4, position = new Vector3(10, 30, 50) },
			new Particle { energy = 9, position = new Vector3(20, 30, 80) },
			new Particle { energy = 12, position = new Vector3(30, 30, 110) },
			new Particle { energy = 16, position = new Vector3(40, 30, 140) },
		};
		// Splash is taken out of the scene as a prefab; Program counts only the active copies.
		rain.AddComponent<rainscript>().explosionObject = Host.Prefab(new GameObject("Splash")).transform;

		Make("ShowAdMob", 0, 0, 0).AddComponent<ShowAdMob>();
	}
}
