// Stand-in for the Unity player: the program's start. It builds the first scene, binds the scenes the game
// pushes to their layer prefabs, runs frames and takes typed commands between them (shared/DESIGN.md).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Player
{
	// Each scene the game pushes ("prefabs/scenes/<name>"), with its scene component and the layer prefab(s) it shows; a layer
	// the code finds as "<name>(Clone)" keeps that name in the scene.
	static readonly (string scene, Type component, string[] layers)[] scenes = {
		(Define.SCENE_NAME_TITLE, typeof(SceneBase), new[] { Define.LAYER_NAME_TITLE }),
		(Define.SCENE_NAME_TAKE_OVER, typeof(SceneBase), new[] { Define.LAYER_NAME_TAKE_OVER }),
		(Define.SCENE_NAME_SETTING, typeof(SceneSetting), new[] { Define.LAYER_NAME_SETTING_CREATE_FARM }),
		(Define.SCENE_NAME_FARM, typeof(SceneBase), new[] { Define.LAYER_NAME_FARM_STABLE_STATUS + "(Clone)" }),
		(Define.SCENE_NAME_TRAINING, typeof(SceneTraining), new[] { Define.LAYER_NAME_TRAINING }),
		// The race's scene prefab is named sceneRaceMain: the code finds "sceneRaceMain(Clone)/layerRaceMain(Clone)" (paths ignore case).
		("sceneRaceMain", typeof(SceneBase), new[] { "layerRace/layerRaceMain(Clone)" }),
		(Define.SCENE_NAME_ONLINE_RACE_MAIN, typeof(SceneBase), new[] { "layerOnlineRace/layerOnlineRaceMain" }),
		(Define.SCENE_NAME_MAINTENANCE, typeof(SceneBase), new[] { Define.LAYER_NAME_MAINTENANCE }),
		(Define.SCENE_NAME_BORN, typeof(SceneBase), new[] { Define.LAYER_NAME_BORN }),
		(Define.SCENE_NAME_OPTION, typeof(SceneBase), new[] { Define.LAYER_NAME_OPTION }),
		(Define.SCENE_NAME_SNS, typeof(SceneBase), new[] { Define.LAYER_NAME_SNS }),
		(Define.SCENE_NAME_SUPPORTWIDGET, typeof(SceneBase), new[] { Define.LAYER_NAME_SUPPORTWIDGET }),
		(Define.SCENE_NAME_GACHA_RECEIPT, typeof(SceneBase), new[] { Define.LAYER__NAME_GACHA_RECEIPT }),
		(Define.SCENE_NAME_GACHA_MERGE, typeof(SceneBase), new[] { Define.LAYER__NAME_GACHA_MERGE }),
		(Define.SCENE_NAME_HALL_OF_FAME, typeof(SceneBase), new[] { Define.LAYER_NAME_HALL_OF_FAME }),
		(Define.SCENE_NAME_WEB_VIEW, typeof(SceneBase), new[] { Define.LAYER_FOLDER_WEB_VIEW + Define.LAYER_NAME_WEB_VIEW }),
	};

	/// <summary>Binds the scenes and builds the first scene: its cameras, and "Managers" with the game's start.</summary>
	public static void Boot()
	{
		foreach (var s in scenes) {
			var entry = s;
			Resources.Register("prefabs/scenes/" + entry.scene, () => {
				GameObject scene = new GameObject(entry.scene);
				scene.AddComponent(entry.component);
				foreach (string layer in entry.layers) {
					GameObject l = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/layers/" + layer.Replace("(Clone)", "")));
					l.name = layer.Substring(layer.LastIndexOf('/') + 1);
					l.transform.parent = scene.transform;
				}
				return scene;
			});
		}
		// The sound manager's prefab holds a clip per sound effect, in SoundManager.SE order: blank, as there is no art.
		Resources.Register("prefabs/sounds/soundManager", () => {
			GameObject sound = new GameObject("soundManager");
			sound.AddComponent<SoundManager>().seList = Array.ConvertAll(Enum.GetNames(typeof(SoundManager.SE)), n => new AudioClip { name = n });
			return sound;
		});
		// A horse icon on the farm: its button tells the icon it was touched, as the prefab wires it.
		Resources.Register("prefabs/layers/layerFarm/parts/FarmHorseIcon", () => {
			GameObject icon = new GameObject("FarmHorseIcon", typeof(FarmHorseIcon));
			UIButtonMessage button = new GameObject("Button").AddComponent<UIButtonMessage>();
			button.transform.parent = icon.transform;
			button.target = icon;
			button.functionName = "pushButtonIcon";
			return icon;
		});
		// The web view's layer carries the web view's script (its page answers through webView.callbackIframe).
		Resources.Register("prefabs/layers/" + Define.LAYER_FOLDER_WEB_VIEW + Define.LAYER_NAME_WEB_VIEW, () => new GameObject(Define.LAYER_NAME_WEB_VIEW, typeof(webView)));
		// The paddock's 3D model: its manager walks the runners and its navigation shows the buttons.
		Resources.Register("prefabs/paddock/paddock", () => new GameObject("paddock", typeof(PaddockManager), typeof(PaddockNavigation)));
		// The race's course model: the main turf path of the racetrack the server's races run on, as the markers of a plain
		// loop (the course's art is not written), and the scene's four baked lightmap slots the course's lightmaps go in.
		Resources.Register("prefabs/race/courses/courseTokyo", () => {
			GameObject course = new GameObject("courseTokyo");
			Transform path = new GameObject("tokyoGrassMain", typeof(VectorCourse)).transform;
			path.parent = course.transform;
			for (int i = 0; i < 120; i++) {
				Transform marker = new GameObject("marker").transform;
				marker.parent = path;
				marker.position = new Vector3(320f * Mathf.Cos(i * Mathf.PI / 60f), 0f, 320f * Mathf.Sin(i * Mathf.PI / 60f));
			}
			return course;
		});
		// The race's runners: the race manager over twelve lanes' horses, in gate order.
		Resources.Register("prefabs/race/raceSceneObjects/horses", () => {
			GameObject horses = new GameObject("horses", typeof(RaceManager));
			for (int i = 1; i <= 12; i++) {
				new GameObject("horse" + i, typeof(RaceHorse)).transform.parent = horses.transform;
			}
			return horses;
		});
		// The race commentary: its four lines, each a label the typewriter streams into.
		Resources.Register("prefabs/race/raceSceneObjects/raceCommentary", () => {
			GameObject commentary = new GameObject("raceCommentary", typeof(RaceCommentary));
			for (int i = 0; i < 4; i++) {
				new GameObject("sysFont" + i, typeof(UILabel), typeof(Typewriter)).transform.parent = commentary.transform;
			}
			return commentary;
		});
		// The race camera's controls: the runner picker, its tint, and the switch and mirror buttons the camera wires to itself.
		Resources.Register("prefabs/race/cameras/cameraControls", () => {
			GameObject controls = new GameObject("cameraControls");
			new GameObject("FocusSelector", typeof(UIPanel), typeof(UIPickerHorizontal)).transform.parent = controls.transform;
			new GameObject("Sprite (cameraControlsScrollDisabledTint)", typeof(UISprite)).transform.parent = controls.transform;
			foreach (string name in new[] { "ButtonSwitch", "ButtonMirror" }) {
				GameObject button = new GameObject(name, typeof(UIButton), typeof(UIButtonMessage));
				button.transform.parent = controls.transform;
				new GameObject("Background", typeof(UISprite)).transform.parent = button.transform;
			}
			return controls;
		});
		LightmapSettings.lightmaps = new[] { new LightmapData(), new LightmapData(), new LightmapData(), new LightmapData() };
		GameObject camera = new GameObject("Camera(3D)", typeof(Camera), typeof(SuperCamera));
		camera.tag = "Camera(3D)";
		GameObject gui = new GameObject("Camera(GUI)", typeof(Camera));
		gui.transform.parent = new GameObject("Camera(2D)").transform;
		GameObject dummy = new GameObject("Button(Dummy)");
		dummy.transform.parent = gui.transform;
		new GameObject("Background", typeof(UISprite)).transform.parent = dummy.transform;
		gui.AddComponent<Fade>();
		gui.AddComponent<ResolutionSupport>();
		new GameObject("Managers", typeof(GameMain));
	}

	/// <summary>Runs one typed command; false once the player should stop.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w[0]) {
		case "quit":
			return false;
		case "wait":
			Frames(int.Parse(w[1]));
			return true;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			break;
		case "look":
			Look();
			return true;
		case "tap":
		case "send":
		case "type":
			if (target == null) {
				Console.WriteLine("no active object " + w[1]);
				return true;
			}
			if (w[0] == "tap") target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			else if (w[0] == "type") {
				target.SendMessage("OnSelect", true);
				target.SendMessage("OnInput", (w.Length > 2 ? w[2] : "") + "\n");
			} else {
				string[] m = w.Length > 2 ? w[2].Split(' ', 2) : new string[0];
				if (m.Length == 0) return true;
				if (m.Length > 1) target.SendMessage(m[0], m[1]);
				else target.SendMessage(m[0]);
			}
			break;
		default:
			Console.WriteLine("commands: tap <object> | send <object> <method> [text] | type <object> <text> | key <name> | wait <frames> | look | quit");
			return true;
		}
		Frames(90);
		return true;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++) {
			Engine.RunFrame();
		}
	}

	// The scenes on the stack, top first, and the text of every active label.
	static void Look()
	{
		System.Collections.Stack stack = (System.Collections.Stack)typeof(SceneManager).GetField("stack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SceneManager.Instance);
		foreach (GameObject scene in stack) {
			Console.WriteLine("scene " + scene.name + (scene.activeSelf ? "" : " (disabled)"));
		}
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) {
			if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text)) {
				Console.WriteLine("  " + label.name + ": " + label.text);
			}
		}
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(UISprite))) {
			if (sprite.gameObject.activeInHierarchy && !string.IsNullOrEmpty(sprite.spriteName)) {
				Console.WriteLine("  " + sprite.transform.parent.name + "/" + sprite.name + ": [" + sprite.spriteName + "]");
			}
		}
	}

	public static void Main(string[] args)
	{
		Boot();
		Frames(90);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Command(line)) {
		}
	}
}
