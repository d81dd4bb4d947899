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
		// The training's and the race's scene prefabs are named as the code finds them ("sceneTraining(Clone)",
		// "sceneRaceMain(Clone)/layerRaceMain(Clone)"); Resources paths ignore case.
		("sceneTraining", typeof(SceneTraining), new[] { Define.LAYER_NAME_TRAINING }),
		("sceneRaceMain", typeof(SceneBase), new[] { "layerRace/layerRaceMain(Clone)" }),
		// The online race's likewise: the code finds "sceneOnlineRaceMain(Clone)/layerOnlineRaceMain(Clone)".
		("sceneOnlineRaceMain", typeof(SceneBase), new[] { "layerOnlineRace/layerOnlineRaceMain(Clone)" }),
		(Define.SCENE_NAME_MAINTENANCE, typeof(SceneBase), new[] { Define.LAYER_NAME_MAINTENANCE }),
		(Define.SCENE_NAME_BORN, typeof(SceneBase), new[] { Define.LAYER_NAME_BORN }),
		(Define.SCENE_NAME_OPTION, typeof(SceneBase), new[] { Define.LAYER_NAME_OPTION }),
		(Define.SCENE_NAME_SNS, typeof(SceneBase), new[] { Define.LAYER_NAME_SNS }),
		(Define.SCENE_NAME_SUPPORTWIDGET, typeof(SceneBase), new[] { Define.LAYER_NAME_SUPPORTWIDGET }),
		(Define.SCENE_NAME_GACHA_RECEIPT, typeof(SceneBase), new[] { Define.LAYER__NAME_GACHA_RECEIPT }),
		(Define.SCENE_NAME_GACHA_MERGE, typeof(SceneBase), new[] { Define.LAYER__NAME_GACHA_MERGE }),
		(Define.SCENE_NAME_HALL_OF_FAME, typeof(SceneBase), new[] { Define.LAYER_NAME_HALL_OF_FAME }),
		(Define.SCENE_NAME_WEB_VIEW, typeof(SceneBase), new[] { Define.LAYER_FOLDER_WEB_VIEW + Define.LAYER_NAME_WEB_VIEW }),
		// No code pushes the dress and harness changes: the owner page does, through the web view's scenePush.
		("SceneChangeDress", typeof(SceneSetting), new[] { Define.LAYER_NAME_SETTING_CHANGE_DRESS }),
		("SceneChangeHarness", typeof(SceneSetting), new[] { Define.LAYER_NAME_SETTING_CHANGE_HARNESS }),
	};

	// The debug tools' scenes, Unity scenes of their own: a scene name on the Player's command line builds one in place of the
	// game's first scene. Each holds the objects its script's Start finds, by name: a prefab registered here (a path), else an
	// object carrying the script of that name (a placeholder); a viewer's model holds the clips its buttons name.
	static readonly (string scene, string[] objects, string[] clips)[] debugScenes = {
		// The debug track: the course and the race camera's controls it finds, and its script, beside which it finds the race
		// manager it hands the race to.
		("DebugTrack", new[] { "prefabs/race/courses/courseTokyo", "prefabs/race/cameras/cameraControls", "DebugTrackMain" }, new string[0]),
		// The course length: its course's main turf path and the horse it runs.
		("DebugCourseLength", new[] { "prefabs/race/courses/courseHappyvalley", "raceHorse", "DebugCourseLength" }, new string[0]),
		("AnimationHokanGuide", new[] { "AnimationHokanGuide" }, new[] { "walkAbareGuide", "walkGuide", "walkKaroyakaGuide", "walkKubiJougeGuide", "walkKubiSitaGuide" }),
		("AnimationHokanHorseBaby", new[] { "AnimationHokanHorseBaby" }, new[] { "hidariMukiBaby", "kubiBuruburuBaby", "kubiNobasiBaby", "kubiSukosiBaby", "kusaBaby",
			"migiAsiAgeBaby", "sleepBaby", "standbyBaby", "tailHappyBaby", "tailWhipBaby" }),
	};

	/// <summary>Binds the scenes and builds the first scene: its cameras, and "Managers" with the game's start (or the named
	/// debug scene's objects, with the frame rate and mouse position shown).</summary>
	public static void Boot(string debugScene = null)
	{
		// A child of parent named name, with these components: a part of a prefab built here.
		static GameObject Part(GameObject parent, string name, params Type[] components)
		{
			GameObject part = new GameObject(name, components);
			part.transform.parent = parent.transform;
			return part;
		}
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
		Resources.Register("prefabs/layers/layerFarm/parts/FarmHorseIcon", () => Buttons(new GameObject("FarmHorseIcon", typeof(FarmHorseIcon)), "pushButtonIcon", "", "Button"));
		// The loading overlay holds the running horse its script finds by name.
		Resources.Register("prefabs/layers/layerNowLoading", () => {
			GameObject loading = new GameObject("layerNowLoading", typeof(LayerNowLoading));
			Part(loading, "HorseAnimartion", typeof(UISprite));
			return loading;
		});
		// The horses' status panels are prefabs of their own, which the farm layer instantiates and names itself.
		foreach (Type panel in new[] { typeof(FarmStatusFarm), typeof(FarmStatusStable), typeof(FarmStatusBreeding) }) {
			Type type = panel;
			Resources.Register("prefabs/layers/layerFarm/parts/" + type.Name, () => new GameObject(type.Name, type));
		}
		// The farm's info icons: their button tells the farm menu (the target the icons' manager sets) it was touched, with itself.
		foreach (string icon in new[] { "FarmInfo", "FarmEventNotice", "FarmEventNoticeS", "FarmPresent", "FarmFirstPurchase", "FarmNewspaper", "FarmSecretaryMission" }) {
			string name = icon;
			Resources.Register("prefabs/layers/layerFarm/parts/" + name, () => {
				GameObject obj = new GameObject(name);
				UIButtonMessage button = new GameObject("Button").AddComponent<UIButtonMessage>();
				button.transform.parent = obj.transform;
				button.functionName = "pushFarmeInfo";
				return obj;
			});
		}
		// The web view's layer: the webView script on it, as the prefab holds it (the layer's name is not the script's), and its
		// SNS frame's buttons with their scripts (the Twitter button's start puts SNManager on the frame).
		Resources.Register("prefabs/layers/" + Define.LAYER_FOLDER_WEB_VIEW + Define.LAYER_NAME_WEB_VIEW, () => {
			GameObject layer = new GameObject(Define.LAYER_NAME_WEB_VIEW, typeof(webView));
			GameObject frame = Part(layer.transform.Find("Anchor(Up)").gameObject, "socialNetworkingUI");
			Part(frame, "buttonFaceBook", typeof(SNFaceBook));
			Part(frame, "buttonTwitter", typeof(SNTwitter));
			return layer;
		});
		// The training's 3D run (TrainingRun finds these by name): its camera, the jockey horses and the pool's horse; the
		// course models with their paths (VectorCourse reads its markers: a straight line) and the gate; the rank panel.
		Resources.Register("prefabs/training/trainingRun", () => {
			GameObject run = new GameObject("trainingRun", typeof(TrainingRun));
			Part(run, "Main Camera", typeof(Camera)).tag = "MainCamera";
			foreach (string horse in new[] { "trainingHorse1", "trainingHorse2" }) {
				Part(Part(Part(run, horse, typeof(RaceHorse)), "horseModel"), "horseJockey");
			}
			Part(run, "trainingPoolHorse");
			return run;
		});
		foreach (string model in new[] { "trainingModelCourse:trainingCourseGrass,trainingCourseDirt,trainingCourseWoodChip,gateJapan", "trainingModelHanrou:trainingCourseHanrou" }) {
			string[] parts = model.Split(':');
			Resources.Register("prefabs/training/" + parts[0], () => {
				GameObject course = new GameObject(parts[0]);
				foreach (string name in parts[1].Split(',')) {
					GameObject path = Part(course, name);
					for (int i = 0; name != "gateJapan" && i <= 60; i++) {
						Part(path, "point").transform.localPosition = new Vector3(i * 5f, 0f, 0f);
					}
				}
				return course;
			});
		}
		Resources.Register("prefabs/training/trainingInformation", () => {
			GameObject panel = new GameObject("trainingInformation");
			foreach (string stat in new[] { "speed", "stamina", "explosiveness", "nature", "temperament", "gate", "distance" }) {
				Part(panel, stat == "distance" ? "distanceLabel" : stat + "Rank");
				Part(panel, stat + "Arrow");
			}
			return panel;
		});
		// The trophy dialog: its panel opens with a scale tween that tells the dialog when it has ended, as the prefab wires it.
		Resources.Register("prefabs/Common/CommonDialogTrophy", () => {
			GameObject dialog = new GameObject("CommonDialogTrophy", typeof(DialogTrophy));
			TweenScale open = Part(dialog, "Panel", typeof(TweenScale)).GetComponent<TweenScale>();
			open.eventReceiver = dialog;
			open.callWhenFinished = "tweenScaleFinish";
			return dialog;
		});
		// The foal's name input: its field (a UIInput) shows the typed name in Input/Label, which BornInput reads.
		Resources.Register("prefabs/layers/layerBorn/parts/BornInput", () => {
			GameObject input = new GameObject("BornInput", typeof(BornInput));
			Part(input, "Input", typeof(UIInput));
			return input;
		});
		// The draw's and the fusion's layers carry the script that plays them, as their prefabs do.
		Resources.Register("prefabs/layers/" + Define.LAYER__NAME_GACHA_RECEIPT, () => new GameObject(Define.LAYER__NAME_GACHA_RECEIPT, typeof(GachaReceipt)));
		Resources.Register("prefabs/layers/" + Define.LAYER__NAME_GACHA_MERGE, () => new GameObject(Define.LAYER__NAME_GACHA_MERGE, typeof(GachaMerge)));
		// The hall of fame's layer holds the zoom slider and the back button, and its horse info the record's labels and marks
		// and a row of the race list: its script finds each by name.
		Resources.Register("prefabs/layers/" + Define.LAYER_NAME_HALL_OF_FAME, () => {
			GameObject layer = new GameObject(Define.LAYER_NAME_HALL_OF_FAME, typeof(LayerHallOfFame));
			Part(Part(layer, "zoomSlider"), "Slider", typeof(UISlider));
			Part(layer, "Button (back)", typeof(UIButtonMessage));
			return layer;
		});
		Resources.Register("prefabs/hallOfFame/hallOfFameHorseInfo", () => {
			GameObject info = new GameObject("hallOfFameHorseInfo");
			GameObject scrollable = Part(Part(info, "horseInfo"), "scrollable");
			foreach (string label in new[] { "horse_name", "genderAndColour", "jockey", "wins", "earnings", "winnings", "rightGrass", "leftGrass", "rightDirt", "leftDirt", "distance", "growth", "aptitude", "style" }) {
				Part(scrollable, "Label (" + label + ")", typeof(UILabel));
			}
			foreach (string mark in new[] { "speedRank", "staminaRank", "accelerationRank", "natureRank", "temperamentRank", "gateRank", "tight-cornering", "clockwise-run", "anti-clockwise-run", "bad-ground", "slope" }) {
				Part(scrollable, "Sprite (" + mark + ")", typeof(UISprite));
			}
			GameObject row = Part(scrollable, "GameObject (listItem)");
			foreach (string label in new[] { "age", "month", "race", "rank", "type", "jockey" }) {
				Part(row, "Label (" + label + ")", typeof(UILabel));
			}
			return info;
		});
		// The options layer and the dress picker: their buttons, where their scripts find them, tell them which one was touched.
		Resources.Register("prefabs/layers/" + Define.LAYER_NAME_OPTION, () => Buttons(new GameObject(Define.LAYER_NAME_OPTION, typeof(layerOption)), "pushButton", "Anchor(Up)/",
			"Sound/Button(Bgm)", "Sound/Button(Se)", "push/Button(Push)", "3DEffect/Button(Training)", "3DEffect/Button(Gacha)", "3DEffect/Button(HorseMix)",
			"Farm/Button(PassMonthNotice)", "3DQuality/Button(QualityFast)", "3DQuality/Button(QualityNormal)", "3DQuality/Button(QualityHeight)", "Button(ChacheLoad)", "Button(ZaltevikId)"));
		Resources.Register("prefabs/layers/layerSetting/parts/SettingDressSelect", () => Buttons(new GameObject("SettingDressSelect", typeof(SettingDressSelect)), "pushButton", "",
			"Button(White)", "Button(Black)", "Button(Green)", "Button(Blue)", "Button(Gray)", "Button(Purple)"));
		// The support widget's layer holds the invite id's panel its script finds by name.
		Resources.Register("prefabs/layers/" + Define.LAYER_NAME_SUPPORTWIDGET, () => {
			GameObject widget = new GameObject(Define.LAYER_NAME_SUPPORTWIDGET, typeof(layerSupportWidget));
			new GameObject("ZaltevikID").transform.parent = widget.transform.Find("Anchor(Up)");
			return widget;
		});
		// The SNS layer holds the FacebookAccessor its script looks up, and the invite and message buttons with their labels;
		// the buttons tell the layer they were touched, with themselves (the layer sets which handler).
		Resources.Register("prefabs/layers/" + Define.LAYER_NAME_SNS, () => {
			GameObject layer = new GameObject(Define.LAYER_NAME_SNS, typeof(layerSns));
			Part(layer, "FacebookAccessor", typeof(FacebookAccessor));
			Transform facebook = layer.transform.Find("Anchor(Up)/Facebook");
			foreach (string name in new[] { "Button(FacebookInvite)", "Button(FacebookMessage)" }) {
				GameObject button = Part(facebook.gameObject, name, typeof(UIButtonMessage));
				button.GetComponent<UIButtonMessage>().target = layer;
				Part(button, "Label", typeof(UILabel));
				Part(button, "Background", typeof(UISprite));
			}
			Part(facebook.gameObject, "Label(InviteNum)", typeof(UILabel));
			Part(facebook.gameObject, "Label(MessageNum)", typeof(UILabel));
			return layer;
		});
		// The farm name page's Next button calls the page, so that it takes no touch while the button is disabled; the colour
		// picker's buttons tell it which one was touched.
		Resources.Register("prefabs/layers/" + Define.LAYER_NAME_SETTING_CREATE_FARM, () => Buttons(new GameObject("layerSettingFarmName", typeof(LayerSettingFarmName)), "pushButtonNext", "Anchor(Up)/", "Button(Next)"));
		Resources.Register("prefabs/layers/layerSetting/parts/SettingColorSelect", () => Buttons(new GameObject("SettingColorSelect", typeof(SettingColorSelect)), "pushButtonColor", "",
			"Button(Black)", "Button(Blue)", "Button(Brown)", "Button(Gray)", "Button(Green)", "Button(LiteBlue)", "Button(LitePurple)", "Button(Pink)", "Button(Purple)", "Button(Red)", "Button(White)", "Button(Yellow)"));
		// The paddock's 3D model: its manager walks the runners and its navigation shows the buttons.
		Resources.Register("prefabs/paddock/paddock", () => new GameObject("paddock", typeof(PaddockManager), typeof(PaddockNavigation)));
		// The race's course models (the course's art is not written): the main turf path of the racetrack the server's races
		// run on (and of the course length's) as the markers of a plain loop, the debug track's 2000 m chute as the loop's
		// markers up to the one its race joins the main path at, and the scene's four baked lightmap slots the course's
		// lightmaps go in.
		foreach (string model in new[] { "courseTokyo:tokyoGrassMain:tokyoGrass2000", "courseHappyvalley:happyvalleyGrassMain" }) {
			string[] parts = model.Split(':');
			Resources.Register("prefabs/race/courses/" + parts[0], () => {
				GameObject course = new GameObject(parts[0]);
				for (int p = 1; p < parts.Length; p++) {
					GameObject path = Part(course, parts[p], typeof(VectorCourse));
					for (int i = 0; i < (p == 1 ? 120 : 41); i++) {
						Part(path, "marker").transform.position = new Vector3(320f * Mathf.Cos(i * Mathf.PI / 60f), 0f, 320f * Mathf.Sin(i * Mathf.PI / 60f));
					}
				}
				return course;
			});
		}
		// The race's runners: the race manager over twelve lanes' horses, in gate order.
		Resources.Register("prefabs/race/raceSceneObjects/horses", () => {
			GameObject horses = new GameObject("horses", typeof(RaceManager));
			for (int i = 1; i <= 12; i++) {
				Part(horses, "horse" + i, typeof(RaceHorse));
			}
			return horses;
		});
		// The race commentary: its four lines, each a label the typewriter streams into.
		Resources.Register("prefabs/race/raceSceneObjects/raceCommentary", () => {
			GameObject commentary = new GameObject("raceCommentary", typeof(RaceCommentary));
			for (int i = 0; i < 4; i++) {
				Part(commentary, "sysFont" + i, typeof(UILabel), typeof(Typewriter));
			}
			return commentary;
		});
		// The race camera's controls: the runner picker, its tint, and the switch and mirror buttons the camera wires to itself.
		Resources.Register("prefabs/race/cameras/cameraControls", () => {
			GameObject controls = new GameObject("cameraControls");
			Part(controls, "FocusSelector", typeof(UIPanel), typeof(UIPickerHorizontal));
			Part(controls, "Sprite (cameraControlsScrollDisabledTint)", typeof(UISprite));
			foreach (string name in new[] { "ButtonSwitch", "ButtonMirror" }) {
				Part(Part(controls, name, typeof(UIButton), typeof(UIButtonMessage)), "Background", typeof(UISprite));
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
		Application.loadedLevelName = debugScene ?? "SceneMain";
		if (debugScene == null) {
			new GameObject("Managers", typeof(GameMain));
			return;
		}
		gui.AddComponent<Fps>();
		gui.AddComponent<MousePosition>();
		var d = Array.Find(debugScenes, e => e.scene == debugScene);
		GameObject obj = null;
		foreach (string path in d.objects) {
			obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			obj.name = path.Substring(path.LastIndexOf('/') + 1);
		}
		foreach (string clip in d.clips) {
			obj.GetComponent<Animation>().AddClip(new AnimationClip { name = clip }, clip);
		}
	}

	/// <summary>A prefab whose buttons (paths under it) send function with themselves to it.</summary>
	static GameObject Buttons(GameObject prefab, string function, string under, params string[] paths)
	{
		foreach (string path in paths) {
			UIButtonMessage button = prefab.transform.Find(under + path).gameObject.AddComponent<UIButtonMessage>();
			button.target = prefab;
			button.functionName = function;
		}
		return prefab;
	}

	// The text of a send, or its number for a method of the object that takes an int (a picker's changeSlot).
	static object Arg(GameObject target, string method, string text)
	{
		int n;
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour))) {
			System.Reflection.MethodInfo m = b.gameObject == target ? b.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) : null;
			if (m != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(int) && int.TryParse(text, out n)) return n;
		}
		return text;
	}

	/// <summary>Runs one typed command; false once the player should stop.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		// An object whose name holds a space ("singleton NeighGCMManager") takes the next word too.
		string[] v = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (target == null && v.Length > 2 && (target = GameObject.Find(v[1] + " " + v[2])) != null) {
			w = v.Length > 3 ? new[] { v[0], v[1] + " " + v[2], v[3] } : new[] { v[0], v[1] + " " + v[2] };
		}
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
			if (target == null && w[0] == "tap") {
				// No object of that name: the debug tools' IMGUI button of that text.
				GUI.Press(line.Trim().Substring(4).Trim());
				break;
			}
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
				if (m.Length > 1) target.SendMessage(m[0], Arg(target, m[0], m[1]));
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

	// The scenes on the stack, top first, the open dialogs, the text of every active label (and a debug scene's models and IMGUI).
	static void Look()
	{
		System.Collections.Stack stack = (System.Collections.Stack)typeof(SceneManager).GetField("stack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SceneManager.Instance);
		foreach (GameObject scene in stack) {
			Console.WriteLine("scene " + scene.name + (scene.activeSelf ? "" : " (disabled)"));
		}
		WebViewObject page = webView.getWebViewObject();
		if (page != null) {
			Console.WriteLine("  web view: " + page.url + " post: " + page.postData + " cookie: " + page.cookie);
		}
		// An open dialog, whose text (the string table's) is empty.
		foreach (Dialog dialog in UnityEngine.Object.FindObjectsOfType(typeof(Dialog))) {
			Console.WriteLine("  dialog " + dialog.name + " on " + dialog.transform.parent.name);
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
		// A debug scene: the clip each model plays, and what its IMGUI drew in the last frame (buttons in brackets).
		foreach (Animation animation in UnityEngine.Object.FindObjectsOfType(typeof(Animation))) {
			foreach (AnimationState state in animation) {
				if (Application.loadedLevelName != "SceneMain" && animation.gameObject.activeInHierarchy && animation.IsPlaying(state.name)) {
					Console.WriteLine("  " + animation.name + " plays " + state.name);
				}
			}
		}
		if (GUI.shown.Count > 0) {
			Console.WriteLine("  GUI: " + string.Join(" ", GUI.shown));
		}
	}

	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : null);
		Frames(90);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Command(line)) {
		}
	}
}
