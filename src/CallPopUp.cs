using UnityEngine;

/// <summary>
/// The collider is needed for OnMouseUp to fire.
/// </summary>
[RequireComponent (typeof (BoxCollider2D))]
public class CallPopUp : MonoBehaviour {

  
    public GameObject popUp; //enemy taunt box
    public Vector3 popUpTo;
    
   


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnMouseUp(){
        // Tile clickables treat the popup as open while it sits exactly here.
        popUp.transform.position = popUpTo;
    }
}
