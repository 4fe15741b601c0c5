/*
 * Loads the scene named "GameScene" as soon as this object starts, so the scene holding it only
 * passes control on.
 */
using UnityEngine;

public class GoToStart : MonoBehaviour {

	void Start () {
		Application.LoadLevel("GameScene");
	}
}
