using UnityEngine;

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

	public static bool Shown(string name) => Program.Find(name).activeInHierarchy;
}
