/*
 * Tests the thresholds, branches and failure paths behind the features: how the score is saved,
 * the cost and limit of revivals, locked bikes, speed bands, police, traffic stopping and
 * respawning, touch input, and collisions that must not count. They use the same command-driven
 * setup as the feature tests, often setting a preference or static value first to reach a branch
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the features rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void ScoreThatDoesNotBeatTheHighScoreIsAddedToMoneyOnly()
	{
		PlayerPrefs.SetInt("Money", 1000);
		PlayerPrefs.SetInt("HighScore", 100000);
		// The score, 500 money + bonus 10–50 + a short distance / 10, falls in 510..550. It is
		// added to Money but does not beat 100000, so nothing is posted and no icon is shown.
		Race();
		string said = Crash(500);
		int score = PlayerPrefs.GetInt("CurrentScore");
		Assert.InRange(score, 510, 550);
		Assert.Equal(1000 + score, PlayerPrefs.GetInt("Money"));
		Assert.Equal(100000, PlayerPrefs.GetInt("HighScore"));
		Assert.DoesNotContain("posted score", said);
		Assert.False(Element("NewHighScoreIcon").style.main.enabled);
	}

	[Fact]
	public void RevivalIsOfferedAboveOneThousandForTwoRevivalsAtARisingCost()
	{
		Race();
		// Revival is offered only above 1000 money. With one revival already used it costs 1000,
		// so 3000 leaves 2000. A third crash gets no offer.
		Crash(1000);
		Assert.False(Rider.showResurrectGUI);
		Assert.True(Rider.showInstantGUI);

		Run("send Global ResetAllGlobal", "load Initial", "wait 125");
		Global.numberOfTimesResurrected = 1;
		Crash(3000);
		Run("wait 5");
		Assert.Equal("Resurrect with 1000 points", Element("ResurrectText").text);
		Run("send BikeCollider ResumeGame");
		Assert.Equal(2000, Rider.money);
		Run("wait 200");
		Crash(3000, "Vehicle2");
		Assert.False(Rider.showResurrectGUI);
		Assert.True(Rider.showInstantGUI);
	}

	[Fact]
	public void DecliningRevivalShowsTheEndScreenAndSavesOnce()
	{
		Race();
		// Until revival is declined, CurrentScore is still 0. Declining saves the score once, and
		// Money equals it because it started at 0.
		Crash(2000);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentScore"));
		Run("send BikeCollider SetshowshowInstantGUI true", "wait 30");
		Assert.True(X("EndScreen") <= 0);
		Assert.Equal(PlayerPrefs.GetInt("CurrentScore"), PlayerPrefs.GetInt("Money"));
		Assert.InRange(PlayerPrefs.GetInt("Money"), 2040, 2200);
	}

	[Fact]
	public void QWithFiveHundredOrLessLeavesNoMoney()
	{
		Race();
		// Paying with 300 money leaves 0, not a negative amount, and still counts as a revival.
		Rider.money = 300;
		Run("keys q 1");
		Assert.Equal(0, Rider.money);
		Assert.Equal(1, Global.numberOfTimesResurrected);
	}

	[Fact]
	public void ALockedBikeIsNotRacedAndBikeOneIsAlwaysOwned()
	{
		Assert.Equal(1, PlayerPrefs.GetInt("BikeNumber1"));
		// Bike 2 is locked, so saving it starts no race: the menu stays and currentBike is still
		// unset (0).
		Run("send SelectBike nextVehicle", "send SelectBike SaveBikeSelected", "wait 120");
		Assert.NotNull(GameObject.Find("SelectBike"));
		Assert.Equal(0, PlayerPrefs.GetInt("currentBike"));
	}

	[Fact]
	public void TheRaceRidesTheSavedBikeModel()
	{
		PlayerPrefs.SetInt("BikeNumber3", 1);
		Run("send SelectBike nextVehicle", "send SelectBike nextVehicle", "send SelectBike SaveBikeSelected", "wait 103");
		// The bike collider holds just one model, Model3, at scale 2, and bike 3 has a MaxSpeed of
		// 260.
		var model = Find("BikeCollider").transform.Cast<Transform>().Single();
		Assert.Equal("Model3", model.name);
		Assert.Equal(2, model.localScale.x);
		Assert.Equal(260, Rider.MaxSpeed);
	}

	[Fact]
	public void CoinLabelAddsUpOnlyWhileFresh()
	{
		Race();
		Run("wait 60");
		// Coins collected while the label is fresh add to it, so two coins in close succession
		// read +20. After 45 waits a new coin starts over at +10, for a total of 30.
		OntoBike("Coin");
		Run("wait 30");
		Find("Coin").transform.localPosition = new Vector3();
		OntoBike("MoneyHolder1");
		Run("wait 1");
		Assert.True(Drew("label +20"));
		Run("wait 45");
		Find("Coin").transform.localPosition = new Vector3();
		Run("wait 2");
		Assert.True(Drew("label +10"));
		Assert.Equal(30, Rider.money);
	}

	/// <summary>
	/// Each band raises MaxSpeed (190 to 220, 290 to 320, 400 to 415) and sets the traffic
	/// distance, spacing and speed. At the 600 limit MaxSpeed stays put, with adjustment 0, spacing
	/// 300 and speed 3.
	/// </summary>
	[Theory]
	[InlineData(190, 600, 220, 1000, 500, 3.5f)]
	[InlineData(290, 600, 320, 2000, 700, 4f)]
	[InlineData(400, 600, 415, 3000, 900, 5f)]
	[InlineData(600, 600, 600, 0, 300, 3f)]
	public void UpdateSpeedBandsSetTheTraffic(float max, int limit, float raised, float adjustment, float spacing, float onward)
	{
		Race();
		Rider.MaxSpeed = max;
		Rider.SpeedLimit = limit;
		Rider.UpdateSpeed();
		Assert.Equal(raised, Rider.MaxSpeed);
		Assert.Equal(adjustment, Global.AdjustmentDistance);
		Assert.Equal(spacing, Global.DistanceBetweenVehicles);
		Assert.Equal(onward, Global.OnwardVehicleSpeed);
	}

	[Fact]
	public void PoliceKeepsAnEarlierMessageAndDropsBackFromAFastRider()
	{
		Race();
		Run("wait 200");
		float fill = Get<UnityEngine.UI.Image>("BustFill").fillAmount;
		float police = Z("PoliceBike");
		// Speeding empties the bust bar and drops the police back. Once the police do catch the
		// rider, a message already set is kept.
		Run("keys up 60");
		Assert.True(Get<UnityEngine.UI.Image>("BustFill").fillAmount < fill);
		Assert.True(Z("PoliceBike") < police);
		Rider.GameOverMessage = "Out of fuel!";
		Run("wait 900");
		Assert.True(Rider.isGameOver);
		Assert.Equal("Out of fuel!", Rider.GameOverMessage);
	}

	[Fact]
	public void VehiclesStopOnTheDividerAndOnStoppedVehicles()
	{
		Race();
		var divider = Find("Road2").transform.FindChild("divider");
		var first = Get<TrafficMovement>("Vehicle1");
		// A vehicle 4 short of the divider stops and shifts 3 in x. One 6 behind a stopped vehicle
		// stops too. The divider on Road1 does not stop the third vehicle.
		first.transform.position = divider.position - new Vector3(4, divider.position.y - 5, 0);
		float x = first.transform.position.x;
		Run("wait 1");
		Assert.Equal(0, first.speed);
		Assert.Equal(x + 3, first.transform.position.x);
		var second = Get<TrafficMovement>("Vehicle2");
		second.transform.position = first.transform.position - new Vector3(0, 0, 6);
		Run("wait 1");
		Assert.Equal(0, second.speed);
		var hidden = Find("Road1").transform.FindChild("divider");
		var third = Get<TrafficMovement>("Vehicle3");
		third.transform.position = new Vector3(divider.position.x - 4, 5, hidden.position.z);
		Run("wait 1");
		Assert.NotEqual(0, third.speed);
	}

	[Fact]
	public void AMovingVehicleFarAheadThatMeetsAnotherRespawns()
	{
		Race();
		var ahead = Get<TrafficMovement>("Vehicle1");
		var other = Get<TrafficMovement>("Vehicle2");
		ahead.speed = other.speed = 1;
		// Two moving vehicles 4 apart at z 1500 meet, and one is respawned further ahead, which
		// raises lastPositionforTraffic.
		ahead.transform.position = new Vector3(15, 5, 1500);
		other.transform.position = new Vector3(15, 5, 1504);
		float last = Global.lastPositionforTraffic;
		Run("wait 1");
		Assert.True(Global.lastPositionforTraffic > last);
	}

	[Fact]
	public void AStoppedBikeNeitherBrakesBelowZeroNorSteers()
	{
		Race();
		// Braking at 0 stays at 0, and steering does nothing while stopped. Once moving, steering
		// stops just short of x -30.
		Run("keys down 3", "keys left 10");
		Assert.Equal(0, BikeContol.speed);
		Assert.Equal(0, Rider.bike.transform.localPosition.x);
		Run("keys up 60", "keys up,left 60");
		Assert.True(Rider.bike.transform.localPosition.x <= -29 && Rider.bike.transform.localPosition.x > -30);
	}

	[Fact]
	public void TouchesThrottleAndSound()
	{
		Race();
		// A touch starts the Accelerate sound. A stationary or moving touch throttles, to 55 and
		// then 105. Lifting the touch plays Decelerate and drops the speed to 95.
		Assert.Contains("plays Accelerate", Output("touch began 1"));
		Run("touch stationary 10");
		Assert.Equal(55, BikeContol.speed);
		Run("touch moved 10");
		Assert.Equal(105, BikeContol.speed);
		Assert.Contains("plays Decelerate", Output("touch ended 1"));
		Assert.Equal(95, BikeContol.speed);
	}

	[Fact]
	public void PickupsTheTailPassesMoveAheadUncollected()
	{
		Race();
		float tail = Z("Tail");
		// Pickups the tail reaches are moved ahead (fuel 5000–9999, shield 8000–14999) without
		// giving fuel or a shield.
		Find("Fuel").transform.position = new Vector3(X("Fuel"), 5, tail);
		Find("Shield").transform.position = new Vector3(X("Shield"), 5, tail);
		Run("wait 1");
		Assert.InRange(Z("Fuel") - tail, 5000, 9999);
		Assert.InRange(Z("Shield") - tail, 8000, 14999);
		Assert.False(Global.isShieldOn);
		Assert.True(Rider.fuelPoints < 10000);
	}

	[Fact]
	public void HitsDuringTheIntroOrAfterTheRunDoNotCount()
	{
		// After 110 waits the intro is still running, so the hit does not count. After the run has
		// ended, a further hit changes neither the bonus nor the money.
		Run("send SelectBike SaveBikeSelected", "wait 110");
		Crash(500);
		Assert.False(Rider.isGameOver);
		Run("wait 125");
		Crash(500);
		int bonus = Rider.bonus;
		Get<TrafficMovement>("Vehicle2").speed = -1;
		OntoBike("Vehicle2");
		Run("wait 30");
		Assert.Equal(bonus, Rider.bonus);
		Assert.Equal(500, Rider.money);
	}
}
