using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game scene's manager: the door button, pause, and the win and lose panels.
/// </summary>
public class gGame : MonoBehaviour {

	public static gGame instance;
	public bool doorisopened;
	// Set by PlayerCar.ExitBus at the last stop.
	public bool flag;
	public GameObject doorButton;
	public GameObject winPanel;
	public GameObject losePanel;

	void Awake () {
		instance = this;
	}

	// The route panel, or the route that levelToLoad names.
	void Start () {
		LavelPointsBihaviour.instance.PanelOn ();
	}

	public void DoorControls (bool on) {
		doorButton.SetActive (on);
	}

	// Opening lets riders off; closing makes those who got in riders.
	public void Door () {
		doorisopened = !doorisopened;
		if (doorisopened) {
			PlayerCar.Instance.ExitBus ();
		} else {
			PlayerCar.Instance.FlushNewPassengers ();
		}
	}

	public void SetPause (bool pause) {
		Time.timeScale = pause ? 0 : 1;
		AudioListener.volume = pause ? 0 : 1;
	}

	public void Win () {
		winPanel.SetActive (true);
	}

	public void Lose1 () {
		losePanel.SetActive (true);
		SetPause (true);
	}

	// iterator already names the next route.
	public void Next () {
		SetPause (false);
		LavelPointsBihaviour.levelToLoad = LavelPointsBihaviour.instance.iterator;
		SceneManager.LoadScene ("game");
	}

	public void Restart () {
		SetPause (false);
		LavelPointsBihaviour.levelToLoad = LavelPointsBihaviour.instance.currentLevel;
		SceneManager.LoadScene ("game");
	}

	public void Garage () {
		SetPause (false);
		MagazinController.loadShop = true;
		SceneManager.LoadScene ("menu");
	}
}
