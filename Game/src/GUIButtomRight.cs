using UnityEngine;

public class GUIButtomRight : MonoBehaviour {

	public float Value_X	= 68f;

	void Start () {
		Rect positionInfo = guiTexture.pixelInset;
		// Places the left edge Value_X pixels in from the right edge of the screen.
		positionInfo.x = Screen.width - Value_X;
		guiTexture.pixelInset = positionInfo;			
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
