// The game's four scenes, built in code as the scene files would build them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes {
	// The scene's mixer, for show.
	public static AudioMixer mixer;

	public static void Register() {
		// Only these names can be loaded; Engine.LoadScene throws for any other.
		Engine.scenes["Start"] = Title;
		Engine.scenes["OP"] = () => {
			// The opening builds no volume controls, so the mixer is cleared to stop Show from
			// printing the previous scene's mixer.
			mixer = null;
			new GameObject("Opening").AddComponent<opening>();
		};
		Engine.scenes["test"] = () => Round(false);
		Engine.scenes["endress"] = () => Round(true);
	}

	// Sets the given fields, then fills every other empty field (public or [SerializeField]) of a
	// Unity type with a new object named after the field.
	static T Fill<T>(T component, params (string field, object value)[] given) where T : Component {
		foreach (var (field, value) in given) {
			// GetField without flags finds public fields only, so each given name must be a public
			// field of the component's type.
			component.GetType().GetField(field).SetValue(component, value);
		}
		foreach (var f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			var type = f.FieldType;
			// Skips fields that are neither public nor marked SerializeField, fields already set
			// (the given ones among them) and types that are not Unity objects, such as strings
			// and numbers.
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(component) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type)) {
				continue;
			}
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) {
				// An asset such as a Sprite or an AudioClip is made bare and named after the
				// field, so Show prints that name.
				var asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = f.Name;
				f.SetValue(component, asset);
				continue;
			}
			// An object or component field gets a child made under the component's object, so
			// hiding the parent hides the child too.
			var child = new GameObject(f.Name) { parent = component.gameObject };
			// A Transform field takes the child's own transform instead of a second one.
			f.SetValue(component, type == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type));
		}
		return component;
	}

	static void Title() {
		var black = new GameObject("Black");
		// The tutorial and the black overlay are built first so that Fill can hand them to
		// Entrance.
		var tutorialWindow = Tutorial(typeof(tutorial), black);
		var book = Fill(new GameObject("PictureBookWindow").AddComponent<oyasaiBook>());
		book._bookPreview.SetActive(false);
		// Resources.Load reads Resources/Data/picBookDataXlsVer.xml beside the build, and this
		// scene needs that file to build.
		foreach (var entry in ((Entity_picBookDataXlsVer)Resources.Load("Data/picBookDataXlsVer")).param) {
			// Each entry gets one thumbnail with a sprite named after its key, so the key onion
			// gives onion_thum.
			new GameObject(entry.KEYFIELD + "_thum") { parent = book.gameObject }.AddComponent<Image>().sprite = new Sprite { name = entry.KEYFIELD };
		}
		var entrance = Fill(new GameObject("Entrance").AddComponent<Entrance>(), ("Black", black), ("tutorialWindow", tutorialWindow),
			("bookWindow", book.gameObject), ("VolumeUIController", VolumeUI()));
		// The windows are hidden only after Fill has made them, and their Fill-made children are
		// hidden with them through activeInHierarchy.
		foreach (var window in new[] { entrance.SettingWindow, black, entrance.ReviewWindow, entrance.DialogWindow, tutorialWindow, book.gameObject }) {
			window.SetActive(false);
		}
		new GameObject("AdfurikunUtility").AddComponent<AdfurikunUtility>();
	}

	// A tutorial window (tutorial or turorialEndress), inactive with its pages.
	static GameObject Tutorial(Type type, GameObject black) {
		var window = new GameObject("TutorialWindow");
		// The window itself serves as _main and the shared overlay as _black; the other fields are
		// filled as children of the window.
		var pages = Fill((MonoBehaviour)window.AddComponent(type), ("_main", window), ("_black", black));
		// type.GetFields() lists public fields only, so only the public _page fields are hidden.
		foreach (var f in type.GetFields().Where(f => f.Name.StartsWith("_page"))) {
			((GameObject)f.GetValue(pages)).SetActive(false);
		}
		// Once the window is inactive, GameObject.Find no longer sees it or its children.
		window.SetActive(false);
		return window;
	}

	// Sliders, the controller that loads and saves them, and volumeBGM setting the mixer.
	static VolumeUIController VolumeUI() {
		var volumeUI = new GameObject("VolumeUI");
		var controller = Fill(volumeUI.AddComponent<VolumeUIController>());
		// Find sees only active objects, so objects with these names must exist and be active when
		// this runs, after the controller's Fill.
		Slider Named(string name) => GameObject.Find(name).GetComponent<Slider>();
		var volume = Fill(volumeUI.AddComponent<volumeBGM>(), ("bgm", Named("sliderBGM")));
		// The mixer field is private, so it is read by reflection and kept for Show.
		mixer = (AudioMixer)typeof(volumeBGM).GetField("mixer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(volume);
		// Moving a slider now drives the volume properties, since Slider.value calls its listeners
		// only when the value changes.
		Named("sliderBGM").onValueChanged += value => volume.BGMVolume = value;
		Named("sliderSE").onValueChanged += value => volume.SEVolume = value;
		Named("sliderVOICE").onValueChanged += value => volume.VoiceVolume = value;
		return controller;
	}

	// A falling food's template, out of the scene.
	static GameObject Food(string tag, oyasaiCount counter) {
		// Name and tag are the same word, so both Catch and Show find the food by it.
		var food = new GameObject(tag) { tag = tag };
		food.AddComponent<FoodCollectible>().counter = counter;
		food.AddComponent<Collider2D>();
		// Taken out of the scene, the template gets no Start or Update and cannot be caught; only
		// its copies join the scene.
		Engine.Prefab(food);
		return food;
	}

	// "test", the timed round, or "endress", the endless one.
	static void Round(bool endless) {
		var counter = new GameObject("oyasaiCount").AddComponent<oyasaiCount>();
		// A second collectible on its own object goes to the player component as oyasaiValue; its
		// tag stays Untagged, so Catch never picks it.
		var collectible = new GameObject("FoodCollectible").AddComponent<FoodCollectible>();
		collectible.counter = counter;
		var tutorialBlack = new GameObject("_tutorialBlack");
		var tutorialBtn = new GameObject("_tutorialBtn");
		var dialog = new GameObject("DialogWindow");
		var megami = new GameObject("Megami");
		// Catch finds this object by name to pass its collider.
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider2D>();
		var hero = Fill((MonoBehaviour)player.AddComponent(endless ? typeof(remonEndress) : typeof(remon)),
			("_tutorial", Tutorial(endless ? typeof(turorialEndress) : typeof(tutorial), tutorialBlack)), ("_tutorialBlack", tutorialBlack),
			("_tutorialBtn", tutorialBtn), ("DialogWindow", dialog), ("Megami", megami), ("oyasaiValue", collectible),
			("_oyasaiCount", counter), ("VolumeUIController", VolumeUI()));
		if (hero is remonEndress endress) {
			// Fill made the rank image as a bare object, so it gets an Image here.
			endress._rankImage.AddComponent<Image>();
			foreach (var life in new[] { endress._Life00, endress._Life01, endress._Life02, endress._Life03 }) {
				// Every life icon starts with the sprite that Fill made for _lifeTrue.
				life.sprite = endress._lifeTrue;
			}
		}
		var progress = new GameObject("GameProgress");
		progress.AddComponent<AudioSource>();
		progress.AddComponent<AudioSource>();
		// The first 13 names of oyasaiCount.ItemType, in order of value, become food templates,
		// along with three rare ones.
		Fill(progress.AddComponent<GameProgress>(), ("Megami", megami),
			("prefabList", Enum.GetNames(typeof(oyasaiCount.ItemType)).Take(13).Select(tag => Food(tag, counter)).ToList()),
			("rareList", new[] { "orangeJuice", "watermelon", "makaron" }.Select(tag => Food(tag, counter)).ToList()));
		var audioHit = new GameObject("AudioHit");
		audioHit.AddComponent<AudioSource>();
		// The six clips are named se0 to se5, so AudioHit.Popoyu takes kinds 0 to 5.
		audioHit.AddComponent<AudioHit>()._seList = Enumerable.Range(0, 6).Select(kind => new AudioClip { name = "se" + kind }).ToArray();
		// These are hidden only after the player's Fill has wired them in.
		foreach (var inactive in new[] { dialog, megami, tutorialBlack, tutorialBtn }) {
			inactive.SetActive(false);
		}
		new GameObject("AdfurikunUtility").AddComponent<AdfurikunUtility>();
	}
}
