using UnityEngine;


[RequireComponent (typeof (BoxCollider2D))]
public class GoToMainMenu :  MonoBehaviour {

// Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnMouseUp(){
      // Records the target scene, then opens LoadingScene instead of MainMenu directly.
      ApplicationModel.level_to_load = "MainMenu";
      Application.LoadLevel("LoadingScene");
    
    }
}
