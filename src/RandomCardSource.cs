/*
 * Builds a deck of 15 random cards from GameController's base cards and keeps a working copy of it
 * in remaining_cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomCardSource : CardSource {

	// Use this for initialization
	void Start () {
		GameObject gameController = GameObject.Find("GameController");
		GameController script = gameController.GetComponent("GameController") as GameController;
		cards = get15RandomCards (script);
		remaining_cards = new ArrayList (cards);

	}
	

	/// <summary>
	/// Draws with replacement. Random.Range with ints excludes its upper bound, so chosenId runs
	/// from 0 to Count-1. cardId adds the slot to baseId, so slot 3 of base 10 gives 13.
	/// </summary>
	Card[] get15RandomCards(GameController script) {
		List<BaseCard> baseCards = script.baseCards;
		Card[] cards = new Card[15];

		for (int i = 0; i < cards.Length; i++) {
			int chosenId = Random.Range(0, baseCards.Count);
			Card newCard = new Card();
			newCard.baseId = baseCards[chosenId].baseId;
			newCard.modTop = 0;
			newCard.modRight = 0;
			newCard.modBottom = 0;
			newCard.modLeft = 0;
			newCard.cardId = i + newCard.baseId;

			cards[i] = newCard;
		}

		return cards;
	}

	// Update is called once per frame
	void Update () {
	}
}
