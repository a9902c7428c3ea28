/*
 * Plays the enemy's cards. Start loads four tactics: three named by the enemy data on
 * GameController, and a random one last. useTactics asks the tactics for a move in array order.
 * playCard builds a new card object from the prefab, styles it as an enemy card, adds it to the
 * board's TileGrid and replaces the card in the enemy hand. takeTurn does the same after a
 * one-second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayCard : MonoBehaviour {

	WatchTurns turns;
	public GameObject prefab_card;
	
	private Tactic[] tactics;
	private TileGrid tile_grid;
	// Use this for initialization
	void Start () {
		turns = (WatchTurns)GameObject.Find ("GameController").GetComponent (typeof(WatchTurns));
		tactics = new Tactic[4];

		loadTactics ();

		tile_grid = (TileGrid)GameObject.Find("Board").GetComponent(typeof(TileGrid));
	}
	
	// Update is called once per frame
	void Update () {

	}

	void loadTactics() {
		GameController gameController = 
			(GameController)GameObject.Find ("GameController").GetComponent (typeof(GameController));

		//now set up tactics
		string[] random_taunts = new string[3];
		random_taunts [0] = "...";
		random_taunts [1] = "...";
		random_taunts [2] = "...";
		Tactic random_bkup_tactic = new RandomTactic (random_taunts);

		// Each tactic takes three taunts in a row, so tactic 2 gets entries 6, 7 and 8.
		for (int i = 0; i < 3; i++) {
			string[] taunt_set = new string[3];
			taunt_set[0] = gameController.enemy.tactic_taunts[i*3];
			taunt_set[1] = gameController.enemy.tactic_taunts[i*3+1];
			taunt_set[2] = gameController.enemy.tactic_taunts[i*3+2];
			tactics[i] = tacticFromString(gameController.enemy.tactic_strings[i], taunt_set);
		}

		tactics[3] = random_bkup_tactic;
	}

	Tactic tacticFromString(string tactic_string, string[] taunts) {
		// Trim allows surrounding spaces. Any name not listed falls back to a random tactic.
		switch (tactic_string.Trim()) {
			case "Agressive": 
				return new AgressiveTactic (taunts);
			case "Defensive":
				return new DefensiveTactic(taunts);
			case "AllowCascades": 
				return new AllowCascadesTactic (taunts);
			case "DenyCascades": 
				return new DenyCascadesTactic (taunts);
			case "AgressiveDefensive": 
				return new AgressiveDefensiveTactic (taunts);
			case "Random": 
				return new RandomTactic (taunts);
			default:
				return new RandomTactic(taunts);
		}
	}

	public void takeTurn(Move move) {
		StartCoroutine (waitToPlay (move));
	}

	public void takeTurn() {
		StartCoroutine (waitToPlay ());
	}


	IEnumerator waitToPlay() {
		yield return new WaitForSeconds (1.0f);
		playCard ();
	}

	IEnumerator waitToPlay(Move move) {
		yield return new WaitForSeconds (1.0f);
		playCard (move);
	}


	/// <summary>
	/// The first non-null move wins, so array order sets priority and the random tactic is tried
	/// last.
	/// </summary>
	Move useTactics() {
		foreach (Tactic tactic in tactics) {
			if (tactic == null) 
				continue;
			Move m = tactic.chooseMove();
			if (m != null) 
				return m;

		}

		//if not one returns:
		Debug.LogError ("Tactic not chosen, this should NOT happen. Are you sure the last tactic is 'Random'?");
		return null;
	}

	public void playCard(Move m) {

		Card card = m.card;
		GridPosition position = m.position;

		// A move with no card or no position ends the enemy's turn without placing anything.
		if (m.card == null || m.position == null) {
			Debug.Log("i can't play");
			turns.toggleTurn ();
			return;
		}


		//adjust prefab things to match chosen card
		Vector3 default_position = new Vector3 (0.0f, 0.0f, 0.0f);
		Quaternion default_rotation = Quaternion.identity;

		GameObject card_tile = (GameObject)Instantiate(prefab_card, default_position, default_rotation);
		GameObject gameController = GameObject.Find("GameController");
		GameController script = gameController.GetComponent("GameController") as GameController;
		
		GameCard myGameCard = card_tile.GetComponent<GameCard>(); 

		//set tile equal to into resulting tactic
		myGameCard.baseCard = card.baseCard;
		myGameCard.card = card;
		// Recalculates the sides with an empty type and zero amount before setSprites reads the
		// digits.
		myGameCard.card.reCalcSides (string.Empty, 0);

		//setting card values -> black or white borders, etc.
		myGameCard.setSprites ();

		myGameCard.belongs_to_player = false;
		myGameCard.toggleColors ();
		myGameCard.rotateAll (new Vector3(0, 0, 180), 0);
		// Shrinks x and y by 0.06, the same amount SnapToBoard takes off a card the player drags.
		card_tile.transform.localScale = card_tile.transform.localScale + new Vector3(-0.06f, -0.06f, 0);

		
		//set position
		tile_grid.addTile (card_tile, position.first_index, position.second_index);

		//remove card from enemies virtual hand
		tactics[0].enemy_hand.replaceCard(card);

	}

	public void playCard() {

		Move m = useTactics ();
		playCard (m);
	}
}
