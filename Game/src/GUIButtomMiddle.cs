using UnityEngine;

public class GUIButtomMiddle : MonoBehaviour {
	public float Value_X	= 600f;

	void Start () {
		Rect positionInfo = guiTexture.pixelInset;
		// Centres the texture horizontally, assuming it is Value_X pixels wide. For example, on an
		// 1280-wide screen with width 600, x is 340.
		positionInfo.x = Screen.width/2 - Value_X/2;
		guiTexture.pixelInset = positionInfo;			
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
