using UnityEngine;
using System.Collections;

public class EnemyCardSource : CardSource {
	// Use this for initialization
	void Start () {
		GameObject game_controller_object = GameObject.Find("GameController");
		GameController game_controller = (GameController)game_controller_object.GetComponent("GameController");

		cards = game_controller.enemy.cards;
		remaining_cards = new System.Collections.ArrayList(cards);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
