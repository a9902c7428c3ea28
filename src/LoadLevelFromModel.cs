using UnityEngine;

/// <summary>
/// Sits in LoadingScene and opens the level that GoToCredits, GoToMainMenu or restart stored in
/// ApplicationModel.level_to_load.
/// </summary>
public class LoadLevelFromModel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel(ApplicationModel.level_to_load);
	}
}
