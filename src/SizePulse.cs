using UnityEngine;

/// <summary>
/// Swells and shrinks the object's scale around the scale it had when pulse() was called, until
/// stop_pulsing() puts that scale back.
/// </summary>
public class SizePulse : MonoBehaviour {
	public float amplitude = 0.1f; //fraction of the scale gained at the swell
	public float speed = 4f; //radians per second

	private bool pulsing;
	private Vector3 rest_scale;
	private float start_time;

	public void pulse() {
		// A second call while pulsing keeps the first resting scale rather than a swollen one.
		if (!this.pulsing) {
			this.rest_scale = transform.localScale;
			this.start_time = Time.time;
			this.pulsing = true;
		}
	}

	public void stop_pulsing() {
		if (this.pulsing) {
			transform.localScale = this.rest_scale;
			this.pulsing = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if (this.pulsing) {
			float swell = 1f + this.amplitude * Mathf.Sin((Time.time - this.start_time) * this.speed);
			transform.localScale = this.rest_scale * swell;
		}
	}
}
