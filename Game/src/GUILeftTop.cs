using UnityEngine;

public class GUILeftTop : MonoBehaviour {

	public float Value_Y	= 450f;

	void Start () {
		Rect positionInfo = guiTexture.pixelInset;
		// Puts the bottom of the inset Value_Y pixels below the top of the screen.
		positionInfo.y = Screen.height - Value_Y;
		guiTexture.pixelInset = positionInfo;			
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
