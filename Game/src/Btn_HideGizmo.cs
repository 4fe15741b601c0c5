/*
 * Clicking this button hides the hide-gizmo button itself. Through
 * GUIManager.SwitchHideGizmoButton(false), it also hides the gizmo.
 */
using UnityEngine;

public class Btn_HideGizmo : MonoBehaviour {

	void OnClick () {
	
		GUIManager.instance.SwitchHideGizmoButton(false);
	}
}
