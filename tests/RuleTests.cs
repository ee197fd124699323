using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
	static PlayerCar Bus => PlayerCar.Instance;

	[Fact]
	public void TheDoorButtonShowsOnlyForABusStoppedWithItsDoorToTheStop()
	{
		Play.Route0();
		Program.Run("goto R0S0", "speed 3", "wait 0.2");
		Assert.False(Play.Shown("DoorButton"));
		Program.Run("goto R0S0");
		// Turned half round, the door faces away from the stop.
		Bus.transform.rotation = Quaternion.Euler(0, 180, 0);
		Program.Run("wait 0.2");
		Assert.False(Play.Shown("DoorButton"));
		Program.Run("goto R0S0", "wait 0.2");
		Assert.True(Play.Shown("DoorButton"));
	}

	[Fact]
	public void PassengersGoBackWhenTheBusLeavesAndGiveUpAfterTwentySeconds()
	{
		Play.Route0();
		var station = Play.Station(0);
		// Copied, because the station's own list empties once the passengers give up.
		var waiting = station.listPiple.ToList();
		Program.Run("goto R0S0", "wait 0.2", "click DoorButton", "goto Start0", "wait 0.2");
		var spots = station.poss.Select(t => t.position).ToList();
		Assert.All(waiting, p => Assert.True(p.rig.isKinematic && spots.Contains(p.transform.position)));
		// The door open, but the bus too fast for them.
		for (int i = 0; i < 9; i++) Program.Run("goto R0S0", "speed 3", "wait 2.5");
		Assert.Empty(station.listPiple);
		// Destroyed Unity objects compare as false.
		Assert.All(waiting, p => Assert.False(p));
		Assert.Equal("0", Play.Text("Passengers"));
	}

	[Fact]
	public void PassengersRideToAStopBeforeTheLast()
	{
		Play.Route0();
		Play.Station(2).ReactionOn();
		Play.Station(3).ReactionOn();
		// Filled again, a station holds only the new passengers.
		Play.Station(0).ReactionOn();
		Program.Run("wait 0.1");
		Assert.All(Play.Station(0).listPiple, p => Assert.True(p));
		Assert.All(Play.Station(0).listPiple, p => Assert.InRange(p.destinationStation, 1, 2));
		Assert.All(Play.Station(2).listPiple, p => Assert.Equal(1, p.destinationStation));
		Assert.All(Play.Station(3).listPiple, p => Assert.Equal(0, p.destinationStation));
	}

	[Fact]
	public void ASlowHitOrAPassengerCostsNothing()
	{
		Play.Route0();
		// The bus hits something at speed 4 here; neither this nor the passenger may cost health
		// or money.
		Program.Run("wait 2", "goto R0S4", "speed 4", "wait 5");
		var passenger = Play.Station(0).listPiple[0];
		// Set ten units ahead of the stop, in the bus's path.
		passenger.transform.position = Program.Find("R0S3").transform.position + Vector3.forward * 10;
		Program.Run("goto R0S3", "speed 10", "wait 1.5");
		Assert.Equal(100, Bus.hp);
		Assert.Equal("0", Play.Text("Money"));
	}
}
