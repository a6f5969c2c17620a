// The host's part: loads "Start" and plays the game from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		Boot();
		string line;
		// The loop stops once quit is set, by the quit command or by the game calling
		// Application.Quit, or when input runs out.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
		// Unity writes the saved data when the game closes.
		PlayerPrefs.Save();
	}

	public static void Boot() {
		// With the invariant culture, float.Parse reads "0.5" and printed numbers use a dot on any
		// machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.quit = false;
		Engine.Open("Start");
		// One frame runs before the first command, so the title's behaviours have had Start before
		// anything is clicked.
		Engine.Frame();
	}

	// Each command but show and quit runs a frame; a click, slide or catch happens in it.
	public static void Command(string line) {
		// Empty entries are dropped, so repeated spaces do no harm and a blank line has no first
		// word and does nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Clicks, slides and catches are wrapped so that Frame runs them after Start; key and
		// touch only set input, which Update reads and the frame's end clears.
		Action events = null;
		try {
			switch (words.FirstOrDefault()) {
				case null:
					return;
				case "show":
					Show();
					return;
				case "quit":
					Engine.quit = true;
					return;
				case "click":
					events = () => Click(words[1], words.ElementAtOrDefault(2));
					break;
				case "slide":
					events = () => Engine.objects.First(o => o.name == words[1]).GetComponent<Slider>().value = float.Parse(words[2]);
					break;
				case "key":
					Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
					break;
				case "touch":
					Engine.touch = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
					break;
				case "wait":
					// Runs one frame fewer than seconds over FrameTime, rounded, because the Frame
					// call below adds the last: "wait 1" gives 39 here plus 1, which is 40, and
					// "wait 0" still runs one.
					for (int frame = 1; frame < Math.Round(float.Parse(words[1]) / Engine.FrameTime); frame++) {
						Engine.Frame();
					}
					break;
				case "catch":
					events = () => Catch(words[1]);
					break;
				default:
					Console.WriteLine("commands: click Class.method [arg], slide name value, key KeyCode, touch x y, wait seconds, catch tag, show, quit");
					return;
			}
			Engine.Frame(events);
		} catch (Exception e) {
			// A method called by reflection has its exception wrapped, so the inner message is
			// printed; a missing word or a bad number is reported the same way and the loop goes
			// on.
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	// A button: that public method of the scene's active component of that class.
	static void Click(string target, string arg) {
		var names = target.Split('.');
		// Matches the bare class name against the components of active objects, in the order the
		// objects joined the scene, and takes the first match.
		var component = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == names[0]);
		if (component == null) {
			Console.WriteLine("no " + names[0] + " here");
			return;
		}
		// GetMethod without flags sees public methods only.
		var method = component.GetType().GetMethod(names[1]);
		var parameters = method.GetParameters();
		// The text argument is converted to the first parameter's type, so "3" reaches an int
		// parameter as 3.
		method.Invoke(component, parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType) });
	}

	// The player touches the first falling food with that tag, as physics would.
	static void Catch(string tag) {
		// Engine.Prefab took the food templates out of the scene, so only instantiated copies can
		// match.
		var food = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag && o.GetComponent<FoodCollectible>() != null);
		if (food == null) {
			Console.WriteLine("no " + tag + " is falling");
			return;
		}
		// The Player's collider is passed as the other collider, and SendMessage reaches the
		// private handler too.
		food.SendMessage("OnTriggerEnter2D", GameObject.Find("Player").GetComponent<Collider2D>());
	}

	static void Show() {
		Console.WriteLine("scene " + Engine.sceneName);
		var falling = new List<string>();
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			// Instantiate names its copies with "(Clone)", so falling food is counted by tag
			// instead of listed.
			if (o.name.EndsWith("(Clone)")) {
				falling.Add(o.tag);
				continue;
			}
			var shown = new List<string>();
			foreach (var c in o.components) {
				switch (c) {
					case Text text when text.enabled:
						shown.Add("\"" + text.text + "\"");
						break;
					case Image image when image.enabled:
						// The colour is printed only when it differs from white, the Image
						// default.
						shown.Add("image" + (image.sprite != null ? " " + image.sprite.name : "") + (image.color.Equals(Color.white) ? "" : " " + image.color));
						break;
					case Slider slider:
						shown.Add("slider " + slider.value);
						break;
					case AudioSource source when source.lastPlayed != null:
						shown.Add("played " + source.lastPlayed.name);
						break;
					case Transform transform:
						// A zero position and a unit scale are the defaults and are left out.
						if (!transform.position.Equals(default(Vector3))) {
							shown.Add("at " + transform.position);
						}
						if (!transform.localScale.Equals(new Vector3(1, 1, 1))) {
							shown.Add("scale " + transform.localScale);
						}
						break;
				}
			}
			Console.WriteLine("  " + o.name + (shown.Count > 0 ? ": " + string.Join(", ", shown) : ""));
		}
		if (falling.Count > 0) {
			// Tags carrot, onion, carrot print "carrot x2, onion x1", with groups in order of
			// first appearance.
			Console.WriteLine("falling: " + string.Join(", ", falling.GroupBy(tag => tag).Select(g => g.Key + " x" + g.Count())));
		}
		if (Scenes.mixer != null) {
			Console.WriteLine("mixer: " + string.Join(", ", Scenes.mixer.floats.Select(f => f.Key + " " + f.Value)));
		}
		// All reads the save file on first use, so values stored by earlier runs are listed as
		// well.
		var saved = PlayerPrefs.All;
		Console.WriteLine("saved: " + string.Join(", ", saved.ints.Select(p => p.Key + "=" + p.Value)
			.Concat(saved.floats.Select(p => p.Key + "=" + p.Value)).Concat(saved.strings.Select(p => p.Key + "=" + p.Value))));
	}
}
