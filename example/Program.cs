// The host: it does the engine's part for this game. Unity's scene and prefab files are not here,
// so this program registers the scenes and assets Unity would load, loads the first scene and runs
// one frame for each input line read from standard input.
extern alias Simulation;
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game
{
	public static void Main(string[] args)
	{
		string first = "StartScene";
		for (int i = 0; i < args.Length; i++)
		{
			// A --prefs with nothing after it is taken as the scene name. When several names are
			// given, the last one wins.
			if (args[i] == "--prefs" && i + 1 < args.Length) PlayerPrefs.path = args[++i];
			else first = args[i];
		}
		Start(first);
		string line;
		// Stops at the end of input, or once Run returns false.
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}

	// A fresh program start: the stand-ins' state cleared, the scenes registered, the first loaded
	// and run for two frames, so the game scene it loads has started before any input.
	public static void Start(string firstScene)
	{
		// Numbers print with a dot whatever the machine's locale, so Show's output and int.Parse
		// of frame counts stay the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Static state from an earlier Start is cleared, so a second run in one process begins
		// with no recording, ad, captured frame or hover left over.
		Engine.Reset();
		Everyplay.Reset();
		GoogleMobileAdsPlugin.Reset();
		Kamcord.FramesCaptured = 0;
		UICamera.hoveredObject = null;
		// Every scene builds the shared assets, so whichever scene loads first finds the prefabs.
		Engine.RegisterScene("StartScene", () => { Assets(); Obj(null, "GoToStart").AddComponent<GoToStart>(); });
		Engine.RegisterScene("empty", () => { Assets(); Obj(null, "empty").AddComponent<empty>(); });
		Engine.RegisterScene("GameScene", GameScene);
		Engine.LoadScene(firstScene);
		Engine.Frame();
		Engine.Frame();
	}

	// Runs one input line; false once the program should end.
	public static bool Run(string line)
	{
		// Runs of spaces count as one, and a blank line does nothing.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "quit": return false;
				case "show": Console.Write(Show()); return true;
				// A count of zero or less runs no frame, and a quit request skips the frames still
				// to run.
				case "frames": for (int i = int.Parse(w[1]); i > 0 && !Application.quitRequested; i--) Engine.Frame(); break;
				// Key names match the KeyCode names in any letter case.
				case "key": Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Frame(); break;
				case "scroll": Engine.Scroll(Num(w[1])); Engine.Frame(); break;
				case "touch":
					// One finger takes three words after the command, and two fingers take six.
					if (w.Length != 4 && w.Length != 7) throw new FormatException("touch PHASE X Y [PHASE X Y]");
					bool lifted = true;
					for (int i = 1; i < w.Length; i += 3)
					{
						TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[i], true);
						// The extra empty frame follows only when every finger in the line ends or
						// is cancelled.
						lifted &= phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
						Engine.AddTouch(phase, Num(w[i + 1]), Num(w[i + 2]));
					}
					Engine.Frame();
					// A lifted finger is off the glass for a while: one frame with no finger down.
					if (lifted) Engine.Frame();
					break;
				case "click":
					GameObject button = Widget(w[1]);
					// The hover is set inside the frame so an OnClick handler reading
					// UICamera.hoveredObject sees the button. It is cleared afterwards so later
					// frames see no hover.
					Engine.Frame(() => { UICamera.hoveredObject = button; button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); });
					UICamera.hoveredObject = null;
					break;
				case "slider":
					UIScrollBar bar = Widget(w[1]).GetComponent<UIScrollBar>();
					float v = Num(w[2]);
					Engine.Frame(() => bar.value = v);
					break;
				case "type":
					UILabel label = Widget(w[1]).GetComponent<UILabel>();
					// The text is the rest of the line after the widget name, inner spaces kept:
					// "type UILabelSceneSaveName My  level" gives "My  level".
					string text = line.Trim().Substring(line.Trim().IndexOf(w[1]) + w[1].Length).Trim();
					Engine.Frame(() => label.text = text);
					break;
				default: throw new FormatException("commands: click, touch, key, scroll, slider, type, frames, show, quit");
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
		{
			Console.WriteLine("? " + e.Message);
		}
		// A command can make the game ask to quit, which ends the loop just like "quit".
		return !Application.quitRequested;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// A widget on screen: active, with an NGUI component.
	static GameObject Widget(string name)
	{
		GameObject go = Engine.Find(name);
		// A widget under an inactive panel counts as absent, so commands fail on what the screen
		// would not show.
		if (go == null || !go.activeInHierarchy || go.GetComponent<UIWidget>() == null) throw new ArgumentException("no widget " + name + " on screen");
		return go;
	}

	static GameObject Obj(Transform parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(Transform parent, string name, bool active = true) where T : Component, new()
	{
		return Obj(parent, name, active).AddComponent<T>();
	}

	static T Button<T>(Transform parent, string name, bool active = true) where T : Component, new()
	{
		return Add<UIButton>(parent, name, active).gameObject.AddComponent<T>();
	}

	// Fills a script's widget fields from the objects of the same name.
	static void Wire(Component script)
	{
		foreach (FieldInfo f in script.GetType().GetFields())
		{
			// Only public fields of a Component type that are still null are filled, each from the
			// object named like the field. An object without that component leaves the field null.
			GameObject widget = typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(script) == null ? Engine.Find(f.Name) : null;
			if (widget != null) f.SetValue(script, widget.GetComponent(f.FieldType));
		}
	}

	static Material Paint(Color color) { return new Material((Shader)null) { color = color }; }

	// The prefabs and help pages: blank placeholders, made once a run.
	static void Assets()
	{
		// GizmoAdvanced is registered last, so finding it means the rest were made. It has to stay
		// last.
		if (Resources.Load("GizmoAdvanced", typeof(GameObject)) != null) return;
		Prefab("Domino", new Vector3(0.2f, 1f, 0.5f));
		Prefab("Block", new Vector3(1f, 1f, 1f));
		for (int i = 1; i <= 5; i++) Engine.RegisterAsset("Help" + i, new Sprite { name = "Help" + i });

		GameObject gizmo = Obj(null, "GizmoAdvanced");
		gizmo.AddComponent<SGizmoController>();
		Handle(gizmo, "X_Translate", 0.5f, 0, 0, 0.6f, 0.1f, 0.1f, Color.red);
		Handle(gizmo, "Y_Translate", 0, 0.5f, 0, 0.1f, 0.6f, 0.1f, Color.green);
		Handle(gizmo, "Z_Translate", 0, 0, 0.5f, 0.1f, 0.1f, 0.6f, Color.blue);
		Handle(gizmo, "XY", 0.15f, 0.15f, 0, 0.2f, 0.2f, 0.02f, Color.cyan);
		Handle(gizmo, "XZ", 0.15f, 0, 0.15f, 0.2f, 0.02f, 0.2f, Color.cyan);
		Handle(gizmo, "YZ", 0, 0.15f, 0.15f, 0.02f, 0.2f, 0.2f, Color.cyan);
		Handle(gizmo, "X_Rotate", 0, 0.6f, 0.6f, 0.05f, 0.15f, 0.15f, Color.red);
		Handle(gizmo, "Y_Rotate", 0.6f, 0, 0.6f, 0.15f, 0.05f, 0.15f, Color.green);
		Handle(gizmo, "Z_Rotate", 0.6f, 0.6f, 0, 0.15f, 0.15f, 0.05f, Color.blue);
		Handle(gizmo, "X_Scale", 0.8f, 0, 0, 0.12f, 0.12f, 0.12f, Color.red);
		Handle(gizmo, "Y_Scale", 0, 0.8f, 0, 0.12f, 0.12f, 0.12f, Color.green);
		Handle(gizmo, "Z_Scale", 0, 0, 0.8f, 0.12f, 0.12f, 0.12f, Color.blue);
		Engine.RegisterAsset("GizmoAdvanced", gizmo);
	}

	static void Prefab(string name, Vector3 size)
	{
		GameObject p = Obj(null, name);
		p.AddComponent<Simulation::SimulationObject>();
		p.AddComponent<Rigidbody>();
		BoxCollider box = p.AddComponent<BoxCollider>();
		// Raises the box so its bottom sits at the object's origin: the 1-high domino spans y 0 to
		// 1.
		box.center = new Vector3(0, size.y / 2, 0);
		box.size = size;
		p.AddComponent<AudioSource>().clip = new AudioClip { name = "Knock", length = 0.5f };
		p.AddComponent<Simulation::CollisionSound>();
		p.AddComponent<GizmoControl>();
		GameObject body = Obj(p.transform, "Body");
		body.tag = "ColorFul";
		// The body matches the collider in place and size, so the drawn box and the hit box
		// coincide.
		body.transform.localPosition = box.center;
		body.transform.localScale = size;
		body.AddComponent<MeshRenderer>().sharedMaterial = Paint(Color.white);
		Engine.RegisterAsset(name, p);
	}

	static void Handle(GameObject gizmo, string name, float x, float y, float z, float sx, float sy, float sz, Color color)
	{
		GameObject h = Obj(gizmo.transform, name);
		h.transform.localPosition = new Vector3(x, y, z);
		h.AddComponent<MeshRenderer>().sharedMaterial = Paint(color);
		h.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		h.AddComponent<SGizmoAxisHandle>();
	}

	static void GameScene()
	{
		Assets();
		GameObject cam = Obj(null, "Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 8, -4);
		// Pitched 50° down from (0, 8, -4), the view axis meets the ground about 8 / sin 50° ≈
		// 10.4 along, near (0, 0, 2.7).
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<Simulation::CameraControl>();
		cam.AddComponent<CameraControl>();
		cam.AddComponent<CaptureFrame>();

		GameObject ground = Obj(null, "Ground");
		ground.tag = "SceneItem";
		// With the default unit box, the ground spans y -1 to 0 and x, z -20 to 20, so its top is
		// y 0, where a prefab's bottom rests.
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.transform.localScale = new Vector3(40, 1, 40);
		ground.AddComponent<BoxCollider>();
		Obj(null, "LevelObjectsParent");

		Transform ui = Obj(null, "UIRoot").transform;
		Transform edit = Add<UIPanel>(ui, "UIPanelEdit").transform;
		// Index i picks placementPrefabs[i]: 0 is the Domino and 1 is the Block.
		for (int i = 0; i < 2; i++) Button<Btn_Object>(edit, "Btn_Object" + i).ObjectIndex = i;
		string[] edits = { "Btn_Move", "Btn_Rotate", "Btn_Scale", "Btn_Color", "Btn_Delete", "Btn_Edit", "Btn_Screen" };
		// Each button gets its array index as its type, so this order must follow EEditType.
		for (int i = 0; i < edits.Length; i++) Button<Btn_Edit>(edit, edits[i]).ClickEditType = (Btn_Edit.EEditType)i;
		Button<Btn_Options>(edit, "Btn_Options");
		Button<Btn_Help_buttons>(edit, "Btn_Help").ButtonType = Btn_Help_buttons.EHelpButtonsType.EBT_OpenHelp;
		Button<Btn_PlayAndStop>(edit, "Btn_Play").ButtonType = Btn_PlayAndStop.EPlayType.EPT_Play;
		Button<Btn_HideGizmo>(edit, "UIButton_HideGizmo", false);
		Add<UILabel>(edit, "UILabelTips");

		Transform color = Add<UIPanel>(ui, "UIPanelColor", false).transform;
		foreach (string bar in new[] { "UISBarRed", "UISBarGreen", "UISBarBlue" }) Add<UIScrollBar>(color, bar);

		Transform options = Add<UIPanel>(ui, "UIPanelOptionsPanel", false).transform;
		string[] opts = { "Btn_Save", "Btn_Load", "Btn_DeleteAll", "Btn_Exit", "Btn_Close", "Btn_Audio" };
		// The order must follow EOptionsUIType, as with the edit buttons.
		for (int i = 0; i < opts.Length; i++) Button<Btn_Options_buttons>(options, opts[i]).ButtonUIType = (Btn_Options_buttons.EOptionsUIType)i;
		Add<UISprite>(Engine.Find("Btn_Audio").transform, "UISprite_SoundBan");

		Transform save = Add<UIPanel>(ui, "UIPanelSavePanel", false).transform;
		Add<UILabel>(save, "UILabelSceneSaveName").text = "My level";
		Transform load = Add<UIPanel>(ui, "UIPanelLoadPanel", false).transform;
		for (int i = 1; i <= 4; i++)
		{
			Btn_SaveScene s = Button<Btn_SaveScene>(save, "Btn_SaveSlot" + i);
			s.SlotIndex = i;
			Add<UILabel>(s.transform, "UILabelSaveSlot0" + i);
			Btn_LoadScene l = Button<Btn_LoadScene>(load, "Btn_LoadSlot" + i);
			l.SlotIndex = i;
			Add<UILabel>(l.transform, "UILabelLoadSlot0" + i);
		}
		Button<Btn_ExitGame>(Add<UIPanel>(ui, "UIPanelExitPanel", false).transform, "Btn_ExitGame");

		Transform help = Add<UIPanel>(ui, "UIPanelHelpPanel", false).transform;
		Add<UI2DSprite>(help, "UI2DSpriteHelpBG");
		// The null leaves type 3 without a button here, so Btn_HelpVideo still gets type 4.
		string[] helps = { "UIButtonHelpPre", "UIButtonHelpNext", "Btn_HelpExit", null, "Btn_HelpVideo" };
		for (int i = 0; i < helps.Length; i++)
			if (helps[i] != null) Button<Btn_Help_buttons>(help, helps[i]).ButtonType = (Btn_Help_buttons.EHelpButtonsType)i;

		Transform play = Add<UIPanel>(ui, "UIPanelPlay", false).transform;
		Button<Btn_PlayAndStop>(play, "Btn_Stop").ButtonType = Btn_PlayAndStop.EPlayType.EPT_Stop;
		Button<Btn_PushAndScreen>(play, "Btn_PushScreen");
		Transform speed = Add<UIPanel>(play, "UIPlaySpeed").transform;
		Add<UIScrollBar>(speed, "UISBarSpeed").value = 0.25f;
		Add<UILabel>(speed, "UILabelSpeed");

		Transform ep = Add<UIPanel>(ui, "UIPanelEveryplay").transform;
		string[] eps = { "UIBtn_EP_Start", "UIBtn_EP_Stop", "Btn_EP_Share", "UIBtn_EP_Show", "UIBtn_EP_Last", "Btn_EP_Switch" };
		for (int i = 0; i < eps.Length; i++)
			Button<Btn_EveryPlay_Buttons>(ep, eps[i], eps[i].StartsWith("Btn")).ButtonUIType = (Btn_EveryPlay_Buttons.EEveryPlayUIType)i;
		Add<UISprite>(ep, "UISprite_Rec", false);

		MainGameScript main = Add<MainGameScript>(null, "MainGameScript");
		main.placementPrefabs = new[] { ((GameObject)Resources.Load("Domino", typeof(GameObject))).transform, ((GameObject)Resources.Load("Block", typeof(GameObject))).transform };
		main.placementNames = new[] { "Domino", "Block" };
		GUIManager gui = Add<GUIManager>(null, "GUIManager");
		gui.HelpSprites = new Sprite[5];
		// Help1 to Help5 fill indexes 0 to 4.
		for (int i = 0; i < 5; i++) gui.HelpSprites[i] = (Sprite)Resources.Load("Help" + (i + 1), typeof(Sprite));
		// Wiring comes after every object is made, because fields are found by name.
		foreach (Component script in new Component[] { main, gui, Add<GUIEveryplayManager>(null, "GUIEveryplayManager") }) Wire(script);

		Add<GameBack>(null, "GameBack");
		AudioManager audio = Add<AudioManager>(null, "AudioManager");
		audio.AudioS = audio.gameObject.AddComponent<AudioSource>();
		Add<MyEveryplay>(null, "MyEveryplay");
		Add<AdInOne>(null, "AdInOne").gameObject.AddComponent<AdmobBannerShow>();
		Add<AdmobBannerHide>(null, "AdmobBannerHide", false);

		Add<GUITexture>(null, "GUIButtomMiddle").gameObject.AddComponent<GUIButtomMiddle>();
		Add<GUITexture>(null, "GUIButtomRight").gameObject.AddComponent<GUIButtomRight>();
		Add<GUITexture>(null, "GUILeftMiddle").gameObject.AddComponent<GUILeftMiddle>();
		Add<GUITexture>(null, "GUILeftTop").gameObject.AddComponent<GUILeftTop>();
		Add<GUITexture>(null, "GUITextureScaler").gameObject.AddComponent<GUITextureScaler>();
		Add<GUITexture>(null, "GUILeftTopScaler").gameObject.AddComponent<GUILeftTopScaler>();
		// Runs after all the textures above exist, giving each the same 64-pixel square.
		foreach (Component c in Engine.SceneComponents())
			if (c is GUITexture) ((GUITexture)c).pixelInset = new Rect(10, 10, 64, 64);
		Add<LookAtCamera>(null, "Trees").camera = cam.GetComponent<Camera>();
	}

	// What the screen would show.
	public static string Show()
	{
		StringBuilder b = new StringBuilder();
		StringBuilder panels = new StringBuilder(), buttons = new StringBuilder();
		foreach (Component c in Engine.SceneComponents())
		{
			if (c is UIPanel) panels.Append(" " + c.name);
			if (c is UIButton) buttons.Append(" " + c.name);
			if (c is UILabel) b.AppendLine("label " + c.name + ": " + ((UILabel)c).text);
			if (c is UIScrollBar) b.AppendLine("slider " + c.name + ": " + ((UIScrollBar)c).value);
			if (c is UISprite || c is UI2DSprite) b.AppendLine("sprite " + c.name + (c is UI2DSprite ? ": " + ((UI2DSprite)c).sprite2D.name : ""));
			if (c is GUITexture) b.AppendLine("texture " + c.name + ": " + ((GUITexture)c).pixelInset);
			// Layer 2 is the one Physics.DefaultRaycastLayers leaves out, so the ghost never
			// blocks a ray.
			if (c is GizmoControl && c.gameObject.layer == 2) b.AppendLine(Item("ghost", c.transform));
			if (c is SGizmoController)
			{
				b.AppendLine("gizmo at " + c.transform.position + (((SGizmoController)c).IsHidden() ? " hidden" : ""));
				foreach (Transform h in c.transform)
					if (h.renderer.enabled) b.AppendLine("  handle " + h.name + " on screen at " + Camera.main.WorldToScreenPoint(h.position));
			}
		}
		// Panels and buttons go first, although they are gathered in the same pass.
		b.Insert(0, "panels:" + panels + "\nbuttons:" + buttons + "\n");
		GameObject level = Engine.Find("LevelObjectsParent");
		// Placed objects are the children of LevelObjectsParent.
		if (level != null)
			foreach (Transform t in level.transform)
				b.AppendLine(Item("object", t));
		if (Camera.main != null) b.AppendLine("camera at " + Camera.main.transform.position);
		b.AppendLine("action " + MainGameScript.currentAction + (MainGameScript.playing ? ", playing" : "") + ", speed " + Time.timeScale + "x, volume " + AudioListener.volume);
		b.AppendLine("banner " + (GoogleMobileAdsPlugin.BannerCreated ? GoogleMobileAdsPlugin.BannerPlace : "none") + (GoogleMobileAdsPlugin.BannerVisible ? " shown" : " hidden") + ", interstitials shown " + GoogleMobileAdsPlugin.InterstitialsShown);
		b.AppendLine("recorder " + (Everyplay.IsRecording ? "recording" : "idle") + (Everyplay.HasLastRecording ? ", last recording kept" : "") + ", frames captured " + Kamcord.FramesCaptured);
		return b.ToString();
	}

	// A placed object, or the ghost that SelectTool makes (the one on the Ignore Raycast layer).
	static string Item(string kind, Transform t)
	{
		// The colour comes from the first renderer found from t downwards, which for a prefab is
		// its Body.
		return kind + " " + t.name + " at " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale + " colour " + t.GetComponentsInChildren(typeof(Renderer))[0].GetComponent<Renderer>().sharedMaterial.color + " on screen at " + Camera.main.WorldToScreenPoint(t.position);
	}
}
