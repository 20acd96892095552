// The host: it plays Unity's part for the game's scripts. It builds the persistent root and the scenes as the
// inspector would (fields wired by name, panels kept as prefabs), runs the frames and turns commands into
// taps, keys and waits. The tests use it as it is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Every frame the host runs advances game time by this step, so 32 frames make one second;
	/// "wait" converts seconds to frames with it.
	/// </summary>
	public const float FrameTime = 1 / 32f;
	/// <summary>
	/// Private methods are included because the game's handlers are private, and SendMessage
	/// reaches them the same way.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	/// <summary>
	/// The objects made for the scene being built, by name. Make fills it, and Scene reads it to
	/// wire fields. A new dictionary is made at each load, so names from an earlier scene never
	/// wire.
	/// </summary>
	static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

	// Builds the persistent root once a run, runs its first frame, then loads "home".
	public static void Boot() {
		// A second Boot returns here while the root is active, so scenes are not registered twice
		// and no second root is built.
		if (GameObject.Find("Itself")) return;
		Scene("home", Home);
		Scene("colorGame", ColorGame);
		Scene("drawGame", DrawGame);
		// Loading this scene only clears whatever was not kept.
		Scene("selectColor", () => { });
		var root = Make("Itself");
		root.AddComponent<Itself>();
		root.AddComponent<ItselfKeyMonitor>();
		var audio = root.AddComponent<ItselfAudio>();
		audio.music = root.AddComponent<AudioSource>();
		audio.effect = root.AddComponent<AudioSource>();
		// Eight clips named bg1 to bg8, for bgNum values 1 to 8, which AudioManagerScript maps to
		// indexes 0 to 7.
		audio.bgClips = Enumerable.Range(1, 8).Select(i => new AudioClip { name = "bg" + i }).ToArray();
		audio.buttonClip = new AudioClip { name = "button" };
		// As a child of the root, the locker survives loads with it, because a load removes only
		// parentless objects that are not kept.
		var locker = Make("locker", parent: root);
		locker.tag = "locker";
		locker.AddComponent<BoxCollider>().enabled = false;
		// This frame runs ItselfAudio.Start, whose DontDestroyOnLoad marks the root as kept.
		// Without it, the load below would destroy the root.
		Player.Frame(FrameTime);
		Run("load home");
	}

	public static void Run(string line) {
		// Empty entries are dropped, so extra spaces are harmless and a blank line does nothing. A
		// missing word throws an index error, which the catch below prints.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			switch (w[0]) {
				case "tap": Tap(w[1], w[2], w.Length > 3 ? w[3] : null); break;
				case "key": Input.down.Add(Enum.Parse<KeyCode>(w[1])); break;
				case "wait":
					// The loop runs n - 1 frames, and the frame after the switch makes the nth.
					// For "wait 0.5", n = 16: 15 frames here plus one. Any wait still runs at
					// least one frame.
					for (int n = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); n > 1; n--) Player.Frame(FrameTime);
					break;
				case "load": Application.LoadLevel(w[1]); break;
				// "screen" and "show" return without running a frame.
				case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); return;
				case "show": Show(w.Length > 1 ? w[1] : null); return;
				default: Console.WriteLine("commands: tap OBJECT METHOD [VALUE], key Escape|A, wait SECONDS, load SCENE, screen WIDTH HEIGHT, show [OBJECT]"); return;
			}
			// A scene load asked for during the frame is seen through.
			do Player.Frame(FrameTime); while (Application.isLoadingLevel);
		} catch (Exception e) {
			// Handlers called through reflection surface their exceptions wrapped, so the inner
			// message is the handler's own.
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	// A button's tap: the message goes to the object with the value converted to the handler's parameter.
	static void Tap(string objectName, string method, string value) {
		var g = Active(objectName);
		// The first component with a method of that name only supplies the parameter type.
		// SendMessage still calls the method on every component that has one.
		var handler = g.GetComponents<MonoBehaviour>().Select(s => s.GetType().GetMethod(method, Members)).FirstOrDefault(m => m != null);
		var type = handler?.GetParameters().FirstOrDefault()?.ParameterType;
		// The value is dropped when no handler or no parameter is found, as in "tap panel_share
		// onClose".
		g.SendMessage(method, value == null || type == null ? null : Parse(value, type));
	}

	static GameObject Active(string objectName) {
		var g = GameObject.Find(objectName);
		if (!g) throw new ArgumentException("no active object " + objectName);
		return g;
	}

	static object Parse(string value, Type type) {
		if (type.IsEnum) return Enum.Parse(type, value);
		if (type != typeof(Color)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		// A colour is written as 0-255 channels: "255,0,0" becomes (1, 0, 0), red, with alpha 1.
		// Other types use the invariant culture, so decimals take a dot.
		var c = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture) / 255).ToArray();
		return new Color(c[0], c[1], c[2]);
	}

	static void Show(string objectName) {
		if (objectName != null) {
			// DeclaredOnly lists each script's own fields, including statics, and leaves out
			// inherited ones such as enabled.
			foreach (var s in Active(objectName).GetComponents<MonoBehaviour>())
				foreach (var f in s.GetType().GetFields(Members | BindingFlags.Static | BindingFlags.DeclaredOnly))
					Console.WriteLine($"{s.GetType().Name}.{f.Name} = {f.GetValue(s) ?? "null"}");
			return;
		}
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (var g in Player.Active) {
			var t = g.transform;
			var sprite = g.GetComponent<tk2dBaseSprite>();
			var text = g.GetComponent<tk2dTextMesh>();
			Console.WriteLine($"{g.name} position {t.localPosition} scale {t.localScale} rotation {t.localEulerAngles}"
				+ (sprite ? $" sprite {sprite.spriteName} colour {sprite.color}" : "")
				+ (sprite is tk2dSlicedSprite sliced ? $" dimensions {sliced.dimensions}" : "")
				+ (text ? " text " + text.text : ""));
		}
	}

	// A scene is built afresh at each load and its scripts' fields are wired to the objects named after them.
	static void Scene(string name, Action build) {
		Player.scenes[name] = () => {
			built = new Dictionary<string, GameObject>();
			build();
			// Only public GameObject fields are wired, each to the object of exactly that name.
			// For example, PanelBan.panel_staticBG is filled on the drawing screen but stays null
			// on the colouring screen, where no such object exists. Prefabs and inactive objects
			// are in built too, so they get wired as well.
			foreach (var s in built.Values.SelectMany(g => g.GetComponents<MonoBehaviour>()))
				foreach (var f in s.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
					if (built.TryGetValue(f.Name, out var g)) f.SetValue(s, g);
		};
	}

	static GameObject Make(string name, string sprite = null, float x = 0, float y = 0, GameObject parent = null) {
		var g = new GameObject(name);
		g.transform.localPosition = new Vector3(x, y, 0);
		if (parent) g.transform.parent = parent.transform;
		if (sprite != null) g.AddComponent<tk2dSprite>().SetSprite(sprite);
		// A later object with the same name replaces the earlier one here, so wiring uses the
		// last.
		built[name] = g;
		return g;
	}

	// Sprites named after their objects, spread over a row centred on x = 0.
	static void Row(string names, float y, float spacing) {
		var n = names.Split(' ');
		// x = (i - (n - 1) / 2) × spacing: three names at 1.6 sit at -1.6, 0 and 1.6, and four sit
		// at -2.4, -0.8, 0.8 and 2.4. A spacing of 0 stacks them all at the centre.
		for (int i = 0; i < n.Length; i++) Make(n[i], n[i], (i - (n.Length - 1) / 2f) * spacing, y);
	}

	static void Prefab<T>(string name) where T : MonoBehaviour, new() {
		// The object stays in built, so fields can be wired to it, but Asset takes it out of the
		// scene. Find does not see it, and it gets no Start or Update until it is instantiated.
		Make(name).AddComponent<T>();
		Player.Asset(built[name]);
	}

	static tk2dSlicedSprite Sliced(string name, float width, float height) {
		var s = Make(name).AddComponent<tk2dSlicedSprite>();
		s.SetSprite(name);
		s.dimensions = new Vector2(width, height);
		return s;
	}

	static void Home() {
		Make("HomeControl").AddComponent<HomeControl>();
		Row("bg bg1 bg2", 0, 0);
		Row("h1 h2 h3", 3, 1.6f);
		Row("buttonSoundEffect buttonSoundMusic buttonColor buttonDraw", -3, 1.6f);
		Make("qq", "qq", 2.4f, 4);
		// As a child of qq, the text sits at qq's position.
		Make("num", null, 0, 0, built["qq"]).AddComponent<tk2dTextMesh>();
		// The tag lets PanelMask find this blocker.
		Make("mask").tag = "mask";
	}

	static void ColorGame() {
		Make("PanelTop").AddComponent<PanelTop>();
		Row("buttonBack buttonPen buttonPic buttonEaser buttonShare", 4.2f, 1.2f);
		Make("penColorUp", "coloring_suyd", -1.2f, 4.2f);
		Make("penColorDown", "coloring_suys", -1.2f, 4.2f);
		Make("pic", "stamp_1", 0, 4.2f);
		Make("panel_downColor", null, 0, -4.2f).AddComponent<PanelDownColor>();
		Make("panel_downPic", null, 0, -5.7f).AddComponent<PanelDownPic>();
		Make("panel_ban").AddComponent<PanelBan>();
		Prefab<PanelPen>("panel_pen");
		Prefab<PanelShare>("panel_share");
	}

	static void DrawGame() {
		Make("PanelTopDraw").AddComponent<PanelTopDraw>();
		Row("buttonBack buttonPen buttonPic buttonEaser buttonBG buttonShare", 4.2f, 1);
		Make("penColorUp", "draw_qbic", -1, 4.2f);
		Make("penColorDown", "draw_qbicd", -1, 4.2f);
		// Inactive from the start: Find misses it, but the wiring still reaches it through built.
		Make("penColorDown2", "draw_ssicd2", -1, 4.2f).SetActive(false);
		Make("pic", "stamp_1", 0, 4.2f);
		Make("panel_pureBG", "panel_pureBG");
		Sliced("panel_staticBG", 600, 900).gameObject.SetActive(false);
		Sliced("bgKuang", 640, 960);
		Make("bgKuang2", "bgKuang2", 0, 3.6f);
		Row("p1 p2", 3.5f, 6.1f);
		Row("p3 p4", -4.6f, 6.1f);
		Make("panel_ban").AddComponent<PanelBan>();
		Prefab<PanelDrawPen>("panel_drawPen");
		Prefab<PanelDrawPic>("panel_pic");
		Prefab<PanelDrawBG>("panel_bg");
		Prefab<PanelShare>("panel_share");
	}
}
