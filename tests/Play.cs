using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// The game's statics and PlayerPrefs are shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as a user would, on a fresh save, and types its commands.
static class Play {
	public static string Start(bool openingSeen = true, Action saved = null) {
		PlayerPrefs.DeleteAll();
		if (openingSeen) {
			PlayerPrefs.SetInt("OP_CHECK", 1);
		}
		saved?.Invoke();
		return Printed(Program.Boot);
	}

	public static string Do(params string[] lines) => Printed(() => Array.ForEach(lines, Program.Command));

	static string Printed(Action action) {
		var console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	// A round chosen on the title, past its first frame.
	public static void Begin(string button) => Do("click Entrance." + button, "wait 0.025");

	// How many times the game printed that.
	public static int Count(string printed, string line) => Regex.Matches(printed, line).Count;

	public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	public static string Text(string name) => Get<Text>(name).text;
	public static bool Shown(string name) => Find(name).activeInHierarchy;

	// A food with that tag starts falling, cloned from the scene's template.
	public static void Drop(string tag) {
		var progress = Get<GameProgress>("GameProgress");
		UnityEngine.Object.Instantiate(progress.prefabList.Concat(progress.rareList).First(t => t.tag == tag), new Vector3(0, 6, 90), Quaternion.identity);
	}

	public static void Catch(string tag, int times = 1) {
		for (int i = 0; i < times; i++) {
			Drop(tag);
			Do("catch " + tag);
		}
	}
}
