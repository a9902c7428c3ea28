/*
 * Uses the same click rule as the elemental version but with the basic tutorial's states: clicks
 * are allowed in states 5 and 11 or above 13, only on the player's turn and while the popup is not
 * at popUpTo.
 */
using UnityEngine;

public class TutorialTileClickable : Clickable {

	TutorialGameController gameController;
	WatchTurns turns;

	// Use this for initialization
	void Start () {
		gameController = GameObject.Find("GameController").GetComponent<TutorialGameController>();
		turns = (WatchTurns)GameObject.Find("GameController").GetComponent("WatchTurns");
	
	}

	public override bool canClick() {
		float state = gameController.tutorial_state;
		if (state > 13 || state == 5 || state == 11) {
			CallPopUp call_pop_up = FindObjectOfType<CallPopUp>();
			bool is_open = call_pop_up.popUp.transform.position.Equals(call_pop_up.popUpTo);
			if (is_open) {
				return false;
			}
			return turns.playerTurn;
		}

		return false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
