using UnityEngine;
using System.Collections;

public class PlayerCardSource : CardSource {

	// Use this for initialization
	void Start () {
		GameObject gameController = GameObject.Find("GameController");
		GameController script = gameController.GetComponent("GameController") as GameController;
		// ToArray copies the list, so cards added to playerCards after Start are not in this deck.
		cards = script.playerCards.ToArray ();
		remaining_cards = new ArrayList (cards);

	}
		
	// Update is called once per frame
	void Update () {
	}
}
