using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, with its own PlayerPrefs file.
public abstract class GameTest : IDisposable
{
	readonly TextWriter stdout = Console.Out;
	protected readonly StringWriter log = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		PlayerPrefs.path = prefs;
		MainGameScript.playing = false;
		Application.platform = RuntimePlatform.Android;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		File.Delete(prefs);
	}

	// Starts past the first-run help unless asked for it.
	protected void Start(bool firstRun = false, string scene = "StartScene")
	{
		if (!firstRun) PlayerPrefs.SetInt("Not First Run", 1);
		Game.Start(scene);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Game.Run(line);
	}

	protected static GameObject Find(string name) { return Engine.Find(name); }
	protected static bool On(string name) { return Find(name).activeInHierarchy; }
	protected static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static Transform[] Level { get { return Find("LevelObjectsParent").transform.Cast<Transform>().ToArray(); } }
	protected static Color ColorOf(Transform t) { return t.GetComponentsInChildren(typeof(Renderer))[0].GetComponent<Renderer>().sharedMaterial.color; }
	protected static Transform Camera0 { get { return Camera.main.transform; } }
	protected static Transform Handle(string name) { return Engine.SceneComponents().OfType<SGizmoController>().First().transform.Cast<Transform>().First(h => h.name == name); }

	// Screen point of a world point, as "X Y", moved by dx, dy pixels.
	protected static string At(Vector3 w, float dx = 0, float dy = 0)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(w);
		return (p.x + dx).ToString(CultureInfo.InvariantCulture) + " " + (p.y + dy).ToString(CultureInfo.InvariantCulture);
	}
	protected static string At(Transform t, float dx = 0, float dy = 0) { return At(t.position + new Vector3(0, 0.5f, 0), dx, dy); }

	// Chooses the prefab and taps the ground at screen x, y.
	protected static Transform Place(int prefab, float x = 512, float y = 320)
	{
		Do("click Btn_Object" + prefab, "touch ended " + x + " " + y);
		return Level.Last();
	}

	// Drags a gizmo handle by dx pixels along screen x, in two moves.
	protected static void Drag(string handle, float dx, float dy = 0)
	{
		Transform h = Handle(handle);
		Do("touch began " + At(h.position), "touch moved " + At(h.position, dx / 2, dy / 2), "touch moved " + At(h.position, dx, dy), "touch ended " + At(h.position, dx, dy));
	}

	// Swipes from the object 100 pixels to the right, as a push while playing.
	protected static void Swipe(Transform t)
	{
		Do("touch began " + At(t), "touch moved " + At(t, 5), "touch ended " + At(t, 100));
	}

	protected static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }
}
