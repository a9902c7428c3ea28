using UnityEngine;

/// <summary>
/// Types this object's TextMesh text one character at a time, seconds_per_char of game time
/// apart. finished is true once all of it shows.
/// </summary>
public class OneCharAtTime : MonoBehaviour {
	public bool finished = true;
	public float seconds_per_char = 0.02f;

	private string full_text;
	private float start_time;

	/// <summary>
	/// Takes the current text as the full text and types it again from its first character.
	/// </summary>
	public void refreshText(bool from_end_cutscene) {
		// The flag is unused: EndCutscene passes true and TutorialCutscene false, and both type alike.
		TextMesh text_mesh = GetComponent<TextMesh>();
		this.full_text = text_mesh.text;
		this.start_time = Time.time;
		this.finished = false;
		this.showTyped();
	}

	public void finishWriting() {
		if (this.full_text != null) {
			GetComponent<TextMesh>().text = this.full_text;
		}
		this.finished = true;
	}

	// Update is called once per frame
	void Update () {
		if (!this.finished) {
			this.showTyped();
		}
	}

	/// <summary>
	/// Shows the first character at once and one more every seconds_per_char.
	/// </summary>
	private void showTyped() {
		int count = 1 + (int)Mathf.Floor((Time.time - this.start_time) / this.seconds_per_char);
		if (count >= this.full_text.Length) {
			this.finishWriting();
		} else {
			GetComponent<TextMesh>().text = this.full_text.Substring(0, count);
		}
	}
}
