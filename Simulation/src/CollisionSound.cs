/*
 * Plays the attached audio on collisions, louder for faster impacts.
 */
using UnityEngine;

[System.Serializable]
public class CollisionSound : MonoBehaviour {
	public CollisionSound() {
	}
	public virtual void OnCollisionEnter(Collision collision) {
		// Ignores slow touches and overlapping plays.
		if (!((collision.relativeVelocity.magnitude < 0.1f)
                	|| audio.isPlaying)) {
			audio.volume = collision.relativeVelocity.magnitude;
			audio.Play();
		}
	}
}
