using UnityEngine;
using Xunit;

// The tests share static state (PlayerPrefs, Time, the loaded scene, singletons).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PurchaseTests
{
	static Purchase Read(int number)
	{
		// Three colour slots, so boughtColors reads back with three entries.
		var bus = new Purchase { colors = new Material[3] };
		bus.Initializate(number);
		return bus;
	}

	[Fact]
	public void BoughtBusesAndColoursAreReadBackFromPlayerPrefs()
	{
		// Clears stored purchases; after this only bus 0 counts as bought.
		PlayerPrefs.DeleteAll();
		Assert.True(Read(0).isBought);
		var bus = Read(2);
		Assert.False(bus.isBought);
		bus.BuyBus();
		bus.BuyColor(2);

		// A fresh object reads the purchases back, so they must have been stored.
		var again = Read(2);
		Assert.True(again.isBought);
		Assert.Equal(new[] { true, false, true }, again.boughtColors);
		Assert.False(Read(3).isBought);
	}
}
