/*
 * Builds a 15-card tutorial deck for one side and hands out single cards on demand; the player
 * side gets base ID 9 throughout, and the enemy side gets a random pick per card from a short
 * list.
 */
using UnityEngine;
using System.Collections;

public class TutorialCardSource : CardSource {
	public bool forPlayer; 
	// Use this for initialization
	void Start () {
		this.initCards ();
	}

	public Card getCard(int baseID, int cardID, bool modifyCardID) {
		Card card = new Card ();
		card.baseId = baseID;
		// Integer Random.Range excludes the top, so 1 to 99 is added.
		card.cardId = cardID + Random.Range (1, 100);
		GameObject controller = GameObject.Find ("GameController");
		GameController script = (GameController)controller.GetComponent ("GameController");
		BaseCard b_card = script.GetBaseCard (card.baseId);
		card.baseCard = b_card;
		return card;
	}

	public int getRandomNonElementalCardID() {
		int[] cardids = {29,03,04,19,37};
		return cardids[Random.Range(0,cardids.Length)];
	}

	public Card getIbriannaCard() {
			return this.getCard (41, 666, true);
	}

	public virtual void initCards() {
			Debug.Log ("Initializing tutorial deck");	
			int baseID = 0;
			if (forPlayer) {
					baseID = 9; 
			} else {	
					baseID = 41; 
			}
			for (int i = 0; i < 15; i++) {
				this.cards [i] = new Card ();
				if(!forPlayer) {
					baseID = getRandomNonElementalCardID();
				}
				this.cards [i].baseId = baseID;
				// For the player, card 0 gets 0 + 999 + 9 = 1008.
				this.cards [i].cardId = (i + 999) + baseID;
			}

			this.remaining_cards = new ArrayList (cards);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
