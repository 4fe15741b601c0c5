// Replacement for NGUI (the user interface library): only the members this game calls. A click is
// the host sending OnClick to a widget's object.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UIButton : UIWidget { }

public class UIPanel : MonoBehaviour { }

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIScrollBar : UIWidget
{
	float m_value;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// A new value, kept within 0..1, runs the onChange list.
	public float value
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp(value, 0f, 1f);
			if (v == m_value) return;
			m_value = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public static class UICamera
{
	// The widget under the pointer: the clicked widget during a click, null over the world.
	public static GameObject hoveredObject;
}
