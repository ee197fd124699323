// The host's part of the game: loads the menu, then runs the player's commands, one a line from standard
// input, until it ends. The tests call the same code.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Start()
	{
		Scenes.Register();
		SceneManager.LoadScene("menu");
	}

	public static void Run(params string[] lines)
	{
		foreach (var line in lines)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try { Command(words); }
			catch (Exception e) { Console.WriteLine(e); }
		}
	}

	// Any object of the scene by name, hidden ones too.
	public static GameObject Find(string name) =>
		UnityEngine.Object.FindObjectsOfType<Transform>(true).First(t => t.name == name).gameObject;

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Command(string[] words)
	{
		var bus = PlayerCar.Instance;
		switch (words[0])
		{
			case "click":
				var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1] && b.interactable);
				if (button == null) Console.WriteLine("No button " + words[1]);
				else button.onClick.Invoke();
				// The frame in which the click is seen to take effect.
				PlayerLoop.Frame();
				break;
			// The player's driving: the car physics is not here.
			case "goto":
				var spot = Find(words[1]).transform;
				bus.transform.position = spot.position;
				bus.transform.rotation = spot.rotation;
				bus.GetComponent<Rigidbody>().velocity = Vector3.zero;
				break;
			case "speed":
				bus.GetComponent<Rigidbody>().velocity = bus.transform.forward * Number(words[1]);
				break;
			case "touch":
				Input.SetFinger(new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "release":
				Input.SetFinger(null);
				break;
			case "wait":
				for (int i = 0; i < Math.Round(Number(words[1]) * 50); i++) PlayerLoop.Frame();
				break;
			case "screen":
				foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine($"text {text.name}: {text.text}");
				foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>()) Console.WriteLine("button " + b.name + (b.interactable ? "" : " (locked)"));
				foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.fillAmount < 1))
					Console.WriteLine($"bar {image.name}: {image.fillAmount:0.00}");
				var model = bus.busModels.First(m => m.activeSelf);
				Console.WriteLine($"bus {model.name}: {model.GetComponent<MeshRenderer>().material.name}");
				break;
			default:
				Console.WriteLine("Unknown command " + words[0]);
				break;
		}
	}
}
