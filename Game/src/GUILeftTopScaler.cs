/*
 * Rescales a GUITexture by the ratio of the screen to a 1024x640 layout, then moves it to sit
 * Value_Y scaled pixels below the top edge. Start scales position and size. Update applies the top
 * anchoring once, guarded by bScaled. For example, at 1280x800 the scale is 1.25 on both axes: an
 * inset of (10,20,100,50) becomes (12.5,25,125,62.5), and with Value_Y = 100, y becomes 800 - 125
 * = 675.
 */
using UnityEngine;

public class GUILeftTopScaler : MonoBehaviour {

	const float	STANDARD_SCREEN_WIDTH = 1024f;
	const float	STANDARD_SCREEN_HEIGHT = 640f;

	/// <summary>
	/// The distance from the top of the screen, in 1024x640 layout pixels. The default equals the
	/// full layout height, which gives y = 0, the bottom edge.
	/// </summary>
	public float Value_Y	= STANDARD_SCREEN_HEIGHT;

	Vector2 screenScale;
	bool bScaled = false;
	
	void Start () 
	{
		screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH;
		screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT;

		if(gameObject.guiTexture)
		{
			float temp_x = (gameObject.guiTexture.pixelInset.x * screenScale.x);
			float temp_y = (gameObject.guiTexture.pixelInset.y * screenScale.y);
			float temp_w = (gameObject.guiTexture.pixelInset.width * screenScale.x);
			float temp_h = (gameObject.guiTexture.pixelInset.height * screenScale.y);
			gameObject.guiTexture.pixelInset = new Rect(temp_x, temp_y, temp_w, temp_h);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// bScaled makes the top-anchoring run once. Without it, y would be rewritten every frame.
		if(bScaled == false)
		{
			Rect positionInfo = guiTexture.pixelInset;
			positionInfo.y = Screen.height - Value_Y * screenScale.y;
			guiTexture.pixelInset = positionInfo;
			bScaled = true;
		}
	}
}
