using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the game as a new run of the program would: nothing saved, statics as at start-up.
static class Play
{
	public static void Fresh()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		LavelPointsBihaviour.levelToLoad = -1;
		MagazinController.loadShop = false;
		Random.InitState(7);
		Program.Start();
	}

	// Route 0 with the first bus, as the player starts it.
	public static void Route0()
	{
		Fresh();
		Program.Run("click Shop", "click Play", "click Route0");
	}

	// Stops at a stop, opens the door and lets the passengers walk; closes it unless told not to.
	public static void Stop(string stop, bool close = true)
	{
		Program.Run("goto " + stop, "wait 0.2", "click DoorButton", "wait 3");
		if (close) Program.Run("click DoorButton");
	}

	public static bool Shown(string name) => Program.Find(name).activeInHierarchy;
	public static bool Exists(string name) => Object.FindObjectsOfType<Transform>(true).Any(t => t.name == name);
	public static string Text(string name) => Program.Find(name).GetComponent<Text>().text;

	// Station s of the route being driven.
	public static BasSttnBih Station(int s)
	{
		var station = LavelPointsBihaviour.instance.startStations[LavelPointsBihaviour.instance.currentLevel];
		while (s-- > 0) station = station.nextStation;
		return station;
	}
}
