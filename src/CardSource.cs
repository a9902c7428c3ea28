using UnityEngine;
using System.Collections;

/// <summary>
/// Holds a deck of up to fifteen cards and deals them at random without replacement. Each drawn
/// card gets its baseCard looked up from the GameController before it leaves remaining_cards.
/// </summary>
public class CardSource : MonoBehaviour {
	protected Card[] cards = new Card[15];
	public System.Collections.ArrayList remaining_cards;

	// Use this for initialization
	void Start () {
		// The list is built from cards here, so a subclass that replaces cards has to rebuild
		// remaining_cards as well.
		remaining_cards = new System.Collections.ArrayList(cards);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Card drawRandomCard() {
		// An exhausted deck yields null, so callers must check the result before using it.
		if (remaining_cards.Count == 0) {
			Debug.Log ("No remaining cards");
			return null;
		}
		int index = UnityEngine.Random.Range (0,remaining_cards.Count);
		Card drawn_card = (Card) remaining_cards[index];
		GameObject game_controller_object = GameObject.Find("GameController");
		GameController game_controller = (GameController)game_controller_object.GetComponent("GameController");
		BaseCard baseCard = game_controller.GetBaseCard(drawn_card.baseId);
		drawn_card.baseCard = baseCard;
		remaining_cards.Remove(drawn_card);
		return drawn_card;
	}
}
