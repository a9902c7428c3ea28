using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class GoToWebsite : MonoBehaviour {

    public string website;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

     void OnMouseUp(){
        Debug.Log("going to website: " + website);
        // Opens the inspector-set string on mouse release over this collider.
        Application.OpenURL(website);
    }
}
