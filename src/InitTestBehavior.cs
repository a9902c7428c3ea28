using UnityEngine;

public class InitTestBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("trying to init test behavior");

		PlayCard script = gameObject.GetComponent<PlayCard> ();
		// Plays five opponent moves at once, with no turn delay. PlayCard's Start must already
		// have loaded the tactics.
		for (int i = 0; i < 5; i ++) {
			script.playCard();
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
