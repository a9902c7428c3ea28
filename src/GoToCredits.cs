using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class GoToCredits : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseUp(){
        // Records the target scene, then opens LoadingScene instead of Credits directly.
        ApplicationModel.level_to_load = "Credits";
        Application.LoadLevel("LoadingScene");
    }
}
