using UnityEngine;

/// <summary>
/// Base gate for dragging. Subclasses override canClick with their state rules.
/// </summary>
public class Clickable : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("default clickable");
	}

    //Every Clickable should implement it's own logic for deciding if whatever it is has a set state
    public virtual bool canClick()
    {
        Debug.Log("hope this never gets called in clickable");

        // Default allows dragging.
        return true;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
