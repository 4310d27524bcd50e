// The start: loads the title and plays Unity's part on commands typed one a line; after each, prints the active labels.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		Levels.Register();
		Application.LoadLevel(0);
		Step();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
			Print();
		}
	}

	// wait S | key NAME | touch N | closead | OBJECT METHOD [N]
	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "wait") {
			for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); i > 0; i--)
				Engine.Frame();
			return;
		}
		if (words[0] == "key")
			Input.Release(Enum.Parse<KeyCode>(words[1]));
		else if (words[0] == "touch")
			Input.touchCount = int.Parse(words[1]);
		else if (words[0] == "closead")
			EasyGoogleMobileAds.GetInterstitialManager().GetInterstitial().Close();
		else if (GameObject.Find(words[0]) == null)
			Console.WriteLine("no active object " + words[0]);
		else
			GameObject.Find(words[0]).SendMessage(words[1], words.Length > 2 ? int.Parse(words[2]) : null);
		Step();
	}

	// A frame, and when it loaded a level, the new level's first frame.
	static void Step() {
		if (Engine.Frame())
			Engine.Frame();
	}

	static void Print() {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Console.WriteLine("-- time x" + Time.timeScale + (player ? ", player at " + player.transform.position : "")
			+ ", victims " + GameObject.FindGameObjectsWithTag("Victim").Length + ", enemies " + GameObject.FindGameObjectsWithTag("Enemy").Length);
		foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
			Console.WriteLine(Path(label.transform) + ": " + label.text);
	}

	static string Path(Transform t) {
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
