/*
 * Moves the attached camera each frame from movement keys and zoom input, then clamps its world
 * position to a fixed box. Awake sets whether the scroll wheel is read.
 */
using UnityEngine;

[System.Serializable]
public class CameraControl : MonoBehaviour {
	private bool disableScrolling;
	public CameraControl() {
	}
	public virtual void Awake() {
		// Web player builds ignore the scroll wheel, leaving only the plus and minus keys for
		// zoom.
		if ((Application.platform == RuntimePlatform.WindowsWebPlayer)
				|| (Application.platform == RuntimePlatform.OSXWebPlayer)) { disableScrolling = true; }
	}
	public virtual void Update() {
		float axisVert = Input.GetAxis("Vertical");
		float axisHoriz = Input.GetAxis("Horizontal");
		// Unscaled frame time keeps pan speed at 5 units per real second when time is slowed or stopped.
		if (axisVert != 0) { transform.Translate((Vector3.forward * axisVert)
					* (5f * Time.unscaledDeltaTime)); }
		if (axisHoriz != 0) { transform.Translate((Vector3.right * axisHoriz)
					* (5f * Time.unscaledDeltaTime)); }
		float scrollAmount = 0f;
		if (!disableScrolling) { scrollAmount = Input.GetAxis("Mouse ScrollWheel"); }
		// Each held key adds 0.03 per frame, and the -50 factor makes positive input move down:
		// 0.03 at a 0.02s frame time moves 0.03 units.
		if ((Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.Equals))) { scrollAmount = scrollAmount + 0.03f; }
		if (Input.GetKey(KeyCode.Minus)) { scrollAmount = scrollAmount - 0.03f; }
		transform.Translate((Vector3.up * scrollAmount)
					* (-50f * Time.unscaledDeltaTime));
		// Height is held to 1..10.
		float y = Mathf.Clamp(transform.position.y, 1f, 10f);
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
		float x = Mathf.Clamp(transform.position.x, -5f, 10f);
		pos = transform.position;
		pos.x = x;
		transform.position = pos;
		float z = Mathf.Clamp(transform.position.z, -4f, 5f);
		pos = transform.position;
		pos.z = z;
		transform.position = pos;
	}
}
