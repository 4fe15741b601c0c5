/*
 * Quits the application when this object is clicked, by calling Application.Quit from the OnClick
 * handler.
 */
using UnityEngine;

public class Btn_ExitGame : MonoBehaviour {

	void OnClick () {
	
		Application.Quit();
	}
}
