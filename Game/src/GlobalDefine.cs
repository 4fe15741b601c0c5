/*
 * Stores the reference layout size and the per-axis screen scale shared by scalers such as
 * GUITextureScaler. screenScale is static and only valid after init has run.
 */
using UnityEngine;

public class GlobalDefine {

	public const float	STANDARD_SCREEN_WIDTH = 128f;
	public const float	STANDARD_SCREEN_HEIGHT = 80f;
	public static Vector2 screenScale;  //屏幕缩放

	// Use this for initialization
	public static void init ()
	{
		// The screen size in pixels is divided by the 128x80 reference. For example, 1024x640
		// gives a scale of (8,8).
		screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH;
		screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT;
	}
}
