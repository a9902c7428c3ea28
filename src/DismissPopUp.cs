using UnityEngine;

//dismisses popups and resumes the game
[RequireComponent (typeof (BoxCollider2D))]
public class DismissPopUp : MonoBehaviour {

    public GameObject popUp; //enemy taunt box
    public Vector3 popUpDefault;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnMouseDown()
    {
    }

    void OnMouseUp(){
        // Tile clickables check for popUpTo, so moving here lets dragging resume.
        popUp.transform.position = popUpDefault;
       
     
    }
}
