using UnityEngine;

public class PlayerTileClickable : Clickable {

	WatchTurns turns;

	// Use this for initialization
	void Start () {
		GameObject gameController = GameObject.Find ("GameController");
		turns = (WatchTurns)gameController.GetComponent(typeof(WatchTurns));
	}
	
	public override bool canClick() {
		CallPopUp myPop = UnityEngine.Object.FindObjectOfType<CallPopUp>();
		
		// Vector3.Equals compares exactly, so clicks are blocked only once the popup sits exactly
		// at popUpTo, not while it is still moving there.
		if (myPop.popUp.transform.position.Equals(myPop.popUpTo)) {
			//means something is being shown, card should't be clickable
			return false; 
		}
		return turns.playerTurn;
	}

	// Update is called once per frame
	void Update () {
	}
}
