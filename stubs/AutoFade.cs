using UnityEngine;
using System.Collections;

/// <summary>
/// Stand-in for the outside AutoFade helper: no fade is drawn. LoadLevel waits fadeOutTime of game
/// time, then loads the level. A call while one is pending is ignored.
/// </summary>
public class AutoFade : MonoBehaviour {
	private static AutoFade instance;

	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color) {
		// A destroyed instance is false, so the pending one ends with the scene it loads.
		if (instance) {
			return;
		}
		GameObject fade_object = new GameObject("AutoFade");
		instance = fade_object.AddComponent<AutoFade>();
		instance.StartCoroutine(instance.fadeAndLoad(level, fadeOutTime));
	}

	private IEnumerator fadeAndLoad(string level, float fadeOutTime) {
		yield return new WaitForSeconds(fadeOutTime);
		Application.LoadLevel(level);
	}
}
