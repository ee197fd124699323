// The two scenes, built in code: the objects, components, field values and button listeners that the scene
// files would hold. Art is blank: materials named for their colour, a blank texture.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	static readonly string[] colours = { "White", "Red", "Blue" };

	/// <summary>
	/// Binds each scene name to a build index and to the method below that builds its objects;
	/// Program.Start calls this before it loads menu.
	/// </summary>
	public static void Register()
	{
		SceneManager.AddScene("menu", 0, Menu);
		SceneManager.AddScene("game", 1, Game);
	}

	/// <summary>
	/// The object is parented before it is placed, so x, y and z are local to the parent, or world
	/// coordinates when parent is null; under an inactive parent it stays hidden even when active
	/// is true.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Btn(string name, Transform parent, UnityAction click, bool active = true)
	{
		var button = Obj(name, parent, active: active).AddComponent<Button>();
		button.onClick.AddListener(click);
		return button;
	}

	// The bus as both scenes hold it: its controller, body, models and door.
	static PlayerCar Bus(float x)
	{
		// Only x is given, so the bus stands at (x, 0, 0) facing +z.
		var go = Obj("Bus", null, x);
		go.tag = "Player";
		var car = go.AddComponent<PlayerCar>();
		go.AddComponent<RCCCarControllerV2>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>().radius = 2;
		car.busesContainer = Obj("Models", go.transform);
		// Four models, Model0 to Model3, all active; each gets its own material rather than a
		// shared one.
		car.busModels = Enumerable.Range(0, 4).Select(i => Obj("Model" + i, car.busesContainer.transform)).ToArray();
		foreach (var model in car.busModels) model.AddComponent<MeshRenderer>().material = new Material { name = colours[0] };
		// On the right side, facing out.
		car.doorPos = Obj("Door", go.transform, 1.5f, 1, 0).transform;
		// A yaw of 90 degrees turns the door's forward from the bus's +z to its +x, the side where
		// it sits at local x = 1.5.
		car.doorPos.localRotation = Quaternion.Euler(0, 90, 0);
		return car;
	}

	static void Menu()
	{
		Obj("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
		var shop = Obj("Shop").AddComponent<MagazinController>();
		shop.startMoney = 1500;
		int[] prices = { 0, 1000, 2500, 5000 };
		// Purchase i costs prices[i], rides at 10 + 5i and charges 200 + 100i for a colour: bus 2
		// costs 2500, rides at 20 and charges 400.
		shop.purchases = prices.Select((price, i) => new Purchase {
			price = price, ridePrice = 10 + 5 * i, colorPrice = 200 + 100 * i,
			colors = colours.Select(c => new Material { name = c }).ToArray() }).ToArray();
		shop.textMoney = Label("Money", null);

		// Menu starts shown and Magazin hidden; the Shop button swaps them itself, with no call to
		// the shop controller.
		var menu = shop.panelMenu = Obj("Menu");
		var magazin = shop.panelMagazin = Obj("Magazin", null, active: false);
		Btn("Shop", menu.transform, () => { menu.SetActive(false); magazin.SetActive(true); });
		Btn("Next", magazin.transform, shop.Next);
		Btn("Prev", magazin.transform, shop.Prev);
		for (int i = 0; i < 3; i++)
		{
			// A fresh copy on each pass: the lambdas would otherwise share i and all pass 3 once
			// the loop ends.
			int colour = i;
			Btn("Color" + i, magazin.transform, () => shop.SelectColor(colour));
		}
		Btn("Back", magazin.transform, shop.Back);
		shop.btnPlay = Btn("Play", magazin.transform, shop.Play).gameObject;
		shop.panelBuy = Obj("BuyPanel", magazin.transform);
		Btn("Buy", shop.panelBuy.transform, shop.BuyBus);
		shop.textPrice = Label("Price", shop.panelBuy.transform);

		// The showcase bus: it isn't driven.
		shop.playerCar = Bus(0);
		// The script and car controller are off and the body is kinematic, which Physics.Step
		// skips, so the showcase bus stays at the origin.
		shop.playerCar.enabled = false;
		shop.playerCar.GetComponent<RCCCarControllerV2>().enabled = false;
		shop.playerCar.GetComponent<Rigidbody>().isKinematic = true;
		shop.objBus = shop.playerCar.busModels;

		var music = Obj("Music").AddComponent<MusicPanel>();
		music.button = music.gameObject.AddComponent<Button>();
		music.button.onClick.AddListener(music.Movedown);
		music.musicbox = Obj("MusicBox").AddComponent<RectTransform>();
	}

	static void Game()
	{
		var car = Bus(-300);
		// A child of the bus, 4 up and 10 behind, pitched 10 degrees down, so it moves with the
		// bus.
		var camera = Obj("Main Camera", car.transform, 0, 4, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.localRotation = Quaternion.Euler(10, 0, 0);
		// Two AudioSources on one object: GetComponent would return only the first, so each is
		// kept in its own field.
		car.audioEngine = car.gameObject.AddComponent<AudioSource>();
		car.audioCrash = car.gameObject.AddComponent<AudioSource>();
		car.crashClips = new[] { new AudioClip() };
		Obj("Arrow", car.transform, 0, 3, 2).AddComponent<Arrow>();

		var managers = Obj("Managers");
		var points = managers.AddComponent<LavelPointsBihaviour>();
		var marks = managers.AddComponent<MarkersBihaviour>();
		var timer = managers.AddComponent<LavelTimerBihaviur>();
		var controller = managers.AddComponent<GameController>();
		var game = managers.AddComponent<gGame>();
		var storage = managers.AddComponent<StorageBihaviour>();
		points.tPlayerCar = marks.tPlayer = car.transform;
		points.markBih = marks;

		// The HUD.
		controller.textMoney = Label("Money", null, "0");
		controller.crashPrice = 200;
		timer.timeImage = Obj("Timer").AddComponent<Image>();
		timer.timeToAdd = 5;
		car.pass = Label("Passengers", null);
		car.hpbar = Obj("HP").AddComponent<Image>();
		var texture = new Texture2D(1, 1);
		var brake = Obj("Brake").AddComponent<PLeft>();
		brake.buttonTexture = texture;
		brake.ButtonSize = 0.2f;
		brake.BottomPadding = 0.05f;
		var gas = Obj("Gas").AddComponent<PRight>();
		gas.buttonTexture = texture;
		gas.ButtonSize = 0.2f;
		gas.BottomPadding = 0.05f;
		points.objGameElements = new[] { controller.textMoney.gameObject, timer.timeImage.gameObject, car.pass.gameObject,
			car.hpbar.gameObject, brake.gameObject, gas.gameObject };
		points.imageCurtain = Obj("Curtain").AddComponent<Image>();
		points.imageCurtain.color = new Color(0, 0, 0, 0);

		// The route panel.
		var routes = points.objPanelLevels = Obj("Routes");
		// Nine route buttons, each made non-interactable, with a Lock image child stored at the
		// same index in imagesLavels.
		points.buttonsLavel = new Button[9];
		points.imagesLavels = new Image[9];
		for (int i = 0; i < 9; i++)
		{
			int route = i;
			points.buttonsLavel[i] = Btn("Route" + i, routes.transform, () => points.ChoiceButton(route));
			points.buttonsLavel[i].interactable = false;
			points.imagesLavels[i] = Obj("Lock", points.buttonsLavel[i].transform).AddComponent<Image>();
		}

		// The door button has no parent and starts hidden; each press of it toggles the door
		// through gGame.Door.
		game.doorButton = Btn("DoorButton", null, game.Door, false).gameObject;
		var win = game.winPanel = Obj("Win", null, active: false);
		car.moneyt = Label("Earned", win.transform);
		car.penaltyt = Label("Penalty", win.transform);
		car.totalt = Label("Total", win.transform);
		Btn("Next", win.transform, game.Next);
		Btn("Garage", win.transform, game.Garage);
		var lose = game.losePanel = Obj("Lose", null, active: false);
		Btn("Restart", lose.transform, game.Restart);
		Btn("Garage", lose.transform, game.Garage);
		var rew = car.rew = Obj("Rew", null, active: false);
		// Calls Resurrection, clears the pause and hides this panel, in that order.
		Btn("Continue", rew.transform, () => { timer.Resurrection(); game.SetPause(false); rew.SetActive(false); });
		Btn("GiveUp", rew.transform, game.Lose1);

		// An inactive holder: its templates are not activeInHierarchy, so FindObjectsOfType skips
		// them unless includeInactive is set.
		var prefabs = Obj("Prefabs", null, active: false);
		storage.prefsPiple = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			var passenger = storage.prefsPiple[i] = Obj("Passenger" + i, prefabs.transform);
			passenger.tag = "piple";
			passenger.AddComponent<Rigidbody>();
			passenger.AddComponent<CapsuleCollider>().radius = 0.4f;
			passenger.AddComponent<Animator>();
			passenger.AddComponent<PiplBihaviour>();
			Obj("Body", passenger.transform, 0, 1, 0).AddComponent<MeshRenderer>();
		}

		// Nine routes 1000 units apart, each five stations 100 units apart along a road running north.
		points.tPoints = new Transform[9];
		points.level = new GameObject[9];
		points.startStations = new BasSttnBih[9];
		marks.markers = new Transform[9];
		for (int r = 0; r < 9; r++)
		{
			// Route r runs along x = 1000r, and its start lies 30 short of z = 0: route 2 starts
			// at (2000, 0, -30).
			float x = 1000 * r;
			points.tPoints[r] = Obj("Start" + r, null, x, 0, -30).transform;
			var level = points.level[r] = Obj("Level" + r, null, active: false);
			var markers = marks.markers[r] = Obj("Markers" + r, null, active: false).transform;
			BasSttnBih previous = null;
			for (int s = 0; s < 5; s++)
			{
				float z = 100 * s;
				// Stations stand 6 to the right of the road: route 2's station 3 is at (2006, 0,
				// 300).
				var station = Obj("Station" + s, level.transform, x + 6, 0, z).AddComponent<BasSttnBih>();
				// Its up is the way the door faces when the bus stands at its stop.
				station.transform.rotation = Quaternion.Euler(0, 0, -90);
				// A serialized list, empty rather than null, as Unity loads it.
				station.listPiple = new List<PiplBihaviour>();
				var trigger = station.gameObject.AddComponent<Collider>();
				trigger.isTrigger = true;
				// The bus's own radius is 2, so a bus on the road at the station's z, 6 away from
				// this centre, overlaps the trigger (6 < 8 + 2).
				trigger.radius = 8;
				// Ten spawn points at the station's x, one unit apart from z - 4.5 to z + 4.5:
				// station 1's run from 95.5 to 104.5.
				station.poss = Enumerable.Range(0, 10).Select(p => Obj("Spawn", level.transform, x + 6, 0, z - 4.5f + p).transform).ToArray();
				Obj("R" + r + "S" + s, level.transform, x, 0, z);
				// A waypoint at z = 50 goes in just before station 1's marker, so each route has
				// six markers, at z = 0, 50, 100, 200, 300 and 400.
				if (s == 1) Marker(markers, x, 50, false);
				station.markStationBih = Marker(markers, x, z, true);
				// Stations are chained in order through nextStation; the first, having no previous
				// station, becomes the route's start station instead.
				if (previous != null) previous.nextStation = station;
				else points.startStations[r] = station;
				previous = station;
			}
			points.startStations[r].timerTime = 120;
			previous.flagLast = true;
			// Each marker points at the next child in creation order; the last, at z = 400, keeps
			// tNext unset.
			for (int m = 0; m + 1 < markers.childCount; m++)
				markers.GetChild(m).GetComponent<MarkerBihaviour>().tNext = markers.GetChild(m + 1);
		}

		// On route 1's road, 50 past its last station at z = 400.
		var water = Obj("Water", null, 1000, 0, 450);
		water.AddComponent<WaterTriggerLose>();
		var pond = water.AddComponent<Collider>();
		pond.isTrigger = true;
		pond.radius = 10;
		Obj("Wall", null, 0, 0, 420).AddComponent<Collider>().radius = 1;
		var parked = Obj("Car", null, 0, 0, -30);
		parked.tag = "car";
		parked.AddComponent<Collider>().radius = 2;
		// Away from every route at x = -500, rolled 90 degrees about z.
		Obj("Ditch", null, -500).transform.rotation = Quaternion.Euler(0, 0, 90);

		var world = managers.AddComponent<WorldInit>();
		// Three road pieces under the inactive holder, 100 apart along z at x = -100.
		world.prefabs = Enumerable.Range(0, 3).Select(i => Obj("Road" + i, prefabs.transform, -100, 0, 100 * i)).ToArray();
		foreach (var road in world.prefabs) road.AddComponent<MeshRenderer>();
		for (int i = 0; i < 2; i++) Obj("Idle" + i, null, -8 + 16 * i, 0, -20).AddComponent<PeopleStay>().gameObject.AddComponent<Animation>();
	}

	static MarkerBihaviour Marker(Transform markers, float x, float z, bool station)
	{
		var marker = Obj(station ? "StationMarker" : "Waypoint", markers, x, 0, z).AddComponent<MarkerBihaviour>();
		marker.gameObject.AddComponent<LineRenderer>();
		marker.flagStation = station;
		return marker;
	}
}
