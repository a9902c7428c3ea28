/*
 * Keeps the enemy's three-card hand, filled lazily. getCard draws into an empty slot on first
 * access, and replaceCard swaps a played card, matched by reference, for a new draw.
 */
using UnityEngine;

public class EnemyHand : MonoBehaviour {
	private CardSource card_source;
	private Card[] hand_cards = new Card[3];
	// Use this for initialization
	void Start () {
		card_source = (CardSource) this.GetComponent("CardSource");
	}

	public Card getCard(int index) {
		// A null draw from an empty deck leaves the slot null, so the draw is retried on the next
		// getCard.
		if (hand_cards[index] == null) {
			hand_cards[index] = card_source.drawRandomCard();
		}
		return hand_cards[index];
	}

	/// <summary>
	/// A card that is not in the hand changes nothing.
	/// </summary>
	public void replaceCard(Card card) {
		if (card == hand_cards[0]) {
			hand_cards[0] = card_source.drawRandomCard();
		}
		else if (card == hand_cards[1]) {
			hand_cards[1] = card_source.drawRandomCard();
		}
		else if (card == hand_cards[2]) {
			hand_cards[2] = card_source.drawRandomCard();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
