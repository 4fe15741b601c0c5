using UnityEngine;

public class CaptureFrame : MonoBehaviour {
	
	void OnPreRender () 
	{
		// Runs in OnPreRender, before this camera draws.
		Kamcord.CaptureFrame(); // Create the next video frame to record. Call after rendering the scene, but before UI elements.
	}
}
