using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, through the scenes and the commands as the program joins them.
public class JobTests
{
	static PlayerCar Bus => PlayerCar.Instance;

	[Fact]
	public void ShopBrowsingWrapsAndShowsPriceOrPlay()
	{
		Play.Fresh();
		// Prev from bus 0 wraps round to bus 3, which costs 5000 and is not owned.
		Program.Run("click Shop", "click Prev");
		Assert.True(Play.Shown("Model3"));
		Assert.False(Play.Shown("Model0"));
		Assert.True(Play.Shown("Buy"));
		Assert.False(Play.Shown("Play"));
		Assert.Equal("5000", Play.Text("Price"));
		Assert.Equal(3, PlayerPrefs.GetInt("iterBus"));
		Program.Run("click Next");
		Assert.True(Play.Shown("Model0"));
		Assert.True(Play.Shown("Play"));
		Assert.False(Play.Shown("BuyPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("iterBus"));
	}

	[Fact]
	public void BuyingABusTakesItsPriceOnlyWithTheMoney()
	{
		Play.Fresh();
		Program.Run("click Shop", "click Next", "click Buy");
		Assert.Equal(1, PlayerPrefs.GetInt("CarBought1"));
		// 1500 - 1000 = 500.
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.Equal("500", Play.Text("Money"));
		Assert.True(Play.Shown("Play"));
		// Bus 2 costs 2500, more than the 500 left, so nothing changes.
		Program.Run("click Next", "click Buy");
		Assert.Equal(0, PlayerPrefs.GetInt("CarBought2"));
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.True(Play.Shown("Buy"));
	}

	[Fact]
	public void AColourIsBoughtOnceThenChosenFree()
	{
		Play.Fresh();
		var model = Program.Find("Model0").GetComponent<MeshRenderer>();
		Program.Run("click Shop", "click Color2");
		Assert.Equal("Blue", model.material.name);
		// Bus 0's colour costs 200, so 1500 - 200 = 1300.
		Assert.Equal(1300, PlayerPrefs.GetInt("money"));
		Assert.Equal(2, PlayerPrefs.GetInt("Bus0_selectedColor"));
		// Colour 2 is owned now, so choosing it again is free.
		Program.Run("click Color0", "click Color2");
		Assert.Equal("Blue", model.material.name);
		Assert.Equal(1300, PlayerPrefs.GetInt("money"));
		Program.Run("click Color0");
		Assert.Equal("White", model.material.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Bus0_selectedColor"));
	}

	[Fact]
	public void PlayGarageAndBackMoveBetweenTheScenes()
	{
		Play.Fresh();
		Program.Run("click Shop", "click Next", "click Buy", "click Play");
		Assert.True(Play.Shown("Routes"));
		Assert.True(Play.Shown("Model1"));
		Assert.False(Play.Shown("Model0"));
		Program.Run("click Route0", "goto Water", "wait 0.1", "click Garage");
		Assert.True(Play.Shown("Magazin"));
		Assert.False(Play.Shown("Menu"));
		Program.Run("click Back");
		Assert.True(Play.Shown("Menu"));
		Assert.False(Play.Shown("Magazin"));
	}

	[Fact]
	public void ChoosingARouteClearsItsStartAndFillsTheFirstStation()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("Lavel3", 1);
		Program.Run("click Shop", "click Play");
		Assert.True(Play.Shown("Routes"));
		var open = Enumerable.Range(0, 9).Select(i => Program.Find("Route" + i).GetComponent<Button>().interactable);
		// Route 0 is always open. Route 3 opens from the key set above.
		Assert.Equal(new[] { true, false, false, true, false, false, false, false, false }, open);
		Assert.True(Play.Exists("Car"));
		Program.Run("click Route0");
		Assert.False(Play.Exists("Car"));
		Assert.False(Play.Shown("Routes"));
		Assert.True(Play.Shown("Money"));
		Assert.True(Play.Shown("Gas"));
		Assert.Equal(Program.Find("Start0").transform.position, Bus.transform.position);
		Assert.NotEmpty(Play.Station(0).listPiple);
	}

	[Fact]
	public void TheArrowLeadsFromMarkerToMarker()
	{
		Play.Route0();
		var markers = MarkersBihaviour.instance.markers[0];
		var arrow = Arrow.instance.transform;
		Play.Stop("R0S0");
		Assert.Same(markers.GetChild(1), Arrow.instance.tar);
		Assert.False(markers.GetChild(0).gameObject.activeSelf);
		Assert.True(Vector3.Angle(arrow.forward, markers.GetChild(1).position - arrow.position) < 1);
		Program.Run("speed 10", "wait 1");
		Assert.Same(markers.GetChild(1), Arrow.instance.tar);
		Program.Run("wait 1.5");
		Assert.Same(markers.GetChild(2), Arrow.instance.tar);
		Assert.True(Vector3.Angle(arrow.forward, markers.GetChild(2).position - arrow.position) < 1);
	}

	[Fact]
	public void WaitingPassengersBoardPayAndFillTheNextStation()
	{
		Play.Route0();
		var first = Play.Station(0);
		int waiting = first.listPiple.Count;
		Play.Stop("R0S0");
		Assert.Empty(first.listPiple);
		Assert.Equal(waiting, Bus.people.Count);
		// Bus 0 charges 10 a ride.
		Assert.Equal((waiting * 10).ToString(), Play.Text("Money"));
		Assert.NotEmpty(first.nextStation.listPiple);
		// Boarding adds time to the start station's 120.
		Assert.True(LavelTimerBihaviur.instance.currTime > 120);
	}

	[Fact]
	public void RidersGetOffAtTheirStopAndGoOnceOutOfSight()
	{
		Play.Route0();
		Play.Stop("R0S0");
		var riders = Bus.people.ToList();
		var leaving = riders.Where(p => p.destinationStation == 1).ToList();
		Assert.NotEmpty(leaving);
		Assert.Contains(riders, p => p.destinationStation == 2);
		Play.Stop("R0S1", false);
		Assert.Equal(riders.Except(leaving), Bus.people);
		// Walking away, they steer off the door's line.
		Assert.All(leaving, p => Assert.True(p.gameObject.activeSelf && Vector3.Angle(p.transform.forward, Bus.doorPos.forward) > 5));
		Program.Run("wait 10");
		Assert.All(leaving, p => Assert.False(p));
	}

	[Fact]
	public void TheLastStopCountsTheResultsAndUnlocksTheNextRoute()
	{
		Play.Route0();
		Program.Run("wait 2", "goto R0S4", "speed 10", "wait 2");
		Play.Stop("R0S0");
		Play.Stop("R0S1");
		Play.Stop("R0S2");
		Play.Stop("R0S3");
		int riders = Bus.people.Count;
		Play.Stop("R0S4", false);
		Assert.True(Play.Shown("Win"));
		Assert.Equal((riders * 20 + 400).ToString(), Play.Text("Earned"));
		Assert.Equal("5", Play.Text("Penalty"));
		// Earned minus penalty is added to the starting 1500, so 1500 + (20 × riders + 400) - 5.
		Assert.Equal(1500 + riders * 20 + 395, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Lavel1"));
		Program.Run("click Next");
		Assert.Equal(1, LavelPointsBihaviour.instance.currentLevel);
		Assert.False(Play.Shown("Routes"));
		Assert.NotEmpty(Play.Station(0).listPiple);
		// Winning the last route stops the game too, and Next wraps to the first.
		Play.Fresh();
		PlayerPrefs.SetInt("Lavel8", 1);
		Program.Run("click Shop", "click Play", "click Route8");
		// Only the last stop is made without the door step.
		for (int s = 0; s < 5; s++) Play.Stop("R8S" + s, s < 4);
		Assert.True(Play.Shown("Win"));
		Assert.Equal(0, Time.timeScale);
		Program.Run("click Next");
		Assert.Equal(0, LavelPointsBihaviour.instance.currentLevel);
	}

	[Fact]
	public void TheTimerOffersToContinueThenLosesAndRestarts()
	{
		Play.Route0();
		Program.Run("wait 100");
		Assert.True(Play.Shown("Rew"));
		Assert.Equal(0, Time.timeScale);
		Program.Run("click Continue");
		Assert.False(Play.Shown("Rew"));
		// Continuing gives 30 seconds.
		Assert.Equal(30, LavelTimerBihaviur.instance.currTime, 0);
		Program.Run("wait 30");
		Assert.True(Play.Shown("Lose"));
		Program.Run("click Restart");
		Assert.Equal(0, LavelPointsBihaviour.instance.currentLevel);
		Assert.False(Play.Shown("Routes"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FastCrashesCostHpAndMoneyUntilTheRunIsLost()
	{
		Play.Route0();
		Play.Stop("R0S0");
		int fares = Bus.people.Count * 10;
		Program.Run("goto R0S4", "speed 10", "wait 2.1");
		// One crash costs 3 hp and the crash price of 200. The shown money does not go below 0.
		Assert.Equal(97, Bus.hp);
		Assert.Equal(fares - 200, MagazinController.instance.countMoney);
		Assert.Equal(System.Math.Max(0, fares - 200).ToString(), Play.Text("Money"));
		// At 3 hp a crash, 33 more crashes take 97 hp to -2.
		for (int i = 0; i < 33 && !Play.Shown("Lose"); i++) Program.Run("goto R0S4", "speed 10", "wait 2.1");
		Assert.True(Bus.hp <= 0);
		Assert.True(Play.Shown("Lose"));
	}

	[Fact]
	public void DrivingIntoTheWaterLosesTheRun()
	{
		Play.Route0();
		// Anything else that falls in is gone, and the water stays.
		var passenger = Play.Station(0).listPiple[0];
		passenger.transform.position = Program.Find("Water").transform.position;
		Program.Run("wait 0.1");
		Assert.False(passenger);
		// From R1S4 the water's edge is 40 units on, not reached within 2 seconds.
		Program.Run("goto R1S4", "speed 10", "wait 2");
		Assert.False(Play.Shown("Lose"));
		Program.Run("wait 2");
		Assert.True(Play.Shown("Lose"));
	}

	[Fact]
	public void ABusOnItsSideIsBackOnItsWheelsAfterASecond()
	{
		Play.Route0();
		Program.Run("goto Ditch", "wait 0.5");
		Assert.True(Bus.transform.right.y > 0.8f);
		Program.Run("wait 0.6");
		Assert.True(Bus.transform.up.y > 0.99f);
		Assert.True(Vector3.Angle(Bus.transform.forward, Vector3.forward) < 1);
	}

	[Fact]
	public void AFingerOnAPedalReadsDownStayAndUp()
	{
		Play.Route0();
		var gas = Program.Find("Gas").GetComponent<PRight>();
		var brake = Program.Find("Brake").GetComponent<PLeft>();
		Program.Run("touch 1136 100", "wait 0.02");
		Assert.Equal(PRight.ButtonState.Down, gas.buttonState);
		Program.Run("wait 0.02");
		Assert.Equal(PRight.ButtonState.Stay, gas.buttonState);
		Assert.Equal(PLeft.ButtonState.Up, brake.buttonState);
		Program.Run("release", "wait 0.02");
		Assert.Equal(PRight.ButtonState.Up, gas.buttonState);
		Assert.Equal(PLeft.ButtonState.Up, brake.buttonState);
	}

	[Fact]
	public void TheMusicPanelSlidesDownThenBack()
	{
		Play.Fresh();
		var box = Program.Find("MusicBox").transform;
		Program.Run("click Music", "wait 0.3");
		Assert.Equal(-50, box.localPosition.y);
		Program.Run("click Music", "wait 0.3");
		Assert.Equal(0, box.localPosition.y);
	}

	[Fact]
	public void TheWorldComesInPieceByPieceAndIdlePeopleIdle()
	{
		Play.Fresh();
		Program.Run("click Shop", "click Play");
		int Pieces() => Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Road"));
		// Counts only active objects, so the templates under Prefabs are left out.
		Assert.Equal(1, Pieces());
		Program.Run("click Route0", "wait 0.2");
		Assert.Equal(3, Pieces());
		Assert.True(Program.Find("Idle1").GetComponent<Animation>().IsPlaying("Idle_Combat_Base"));
	}
}
