/*
 * Keeps any attached rigidbody frozen until BeginSimulation enables physics and records the
 * starting pose; EndSimulation freezes it again and restores that pose. Colorize and
 * SetTransparant change every child renderer unless NoColoring is set.
 */
using UnityEngine;

[System.Serializable]
public class SimulationObject : MonoBehaviour
{
	private Vector3 orgPos;
	private Quaternion orgRot;
	public bool NoColoring =false;
	
	public virtual void Awake ()
	{
		if (rigidbody) {
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
	}
	
	public virtual void BeginSimulation ()
	{
		if (rigidbody) {
			rigidbody.useGravity = true;
			rigidbody.isKinematic = false;
		}
		orgRot = transform.rotation;
		orgPos = transform.position;
	}
	
	public virtual void EndSimulation ()
	{
		if (rigidbody) {
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
		// This relies on BeginSimulation having run first; otherwise the object is moved to the
		// fields' default values.
		transform.rotation = orgRot;
		transform.position = orgPos;
	}
	
	public virtual void Colorize (Color color)
	{
		if (NoColoring) Debug.Log ("no c"); else {
			var renderers = GetComponentsInChildren (typeof(Renderer));
			foreach (Renderer r in renderers) {
				r.material.color = color;
			}	
		}
	}
	
	public virtual void SetTransparant ()
	{
		if (NoColoring)
			return;
		var renderers = GetComponentsInChildren (typeof(Renderer));
		foreach (Renderer r in renderers) {
			r.material.color = Color.white;
			r.material.shader = Shader.Find ("Transparent/Diffuse");	
		}
	}

	public virtual void Main ()
	{
	}
}
