using UnityEngine;

public class GUILeftMiddle : MonoBehaviour {

	public float Value_Y	= 450f;

	void Start () {
		Rect positionInfo = guiTexture.pixelInset;
		// Centres the texture vertically, assuming it is Value_Y pixels high.
		positionInfo.y = Screen.height/2 - Value_Y/2;
		guiTexture.pixelInset = positionInfo;			
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
