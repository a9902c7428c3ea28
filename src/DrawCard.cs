/*
 * Deals cards from the CardSource on the same object into the player's hand. At Start it fills the
 * three objects tagged Tile1 to Tile3. newCardAt spawns a new card prefab at a given pose and
 * fills it the same way, doing nothing once the deck is empty. Filling copies the drawn card and
 * its baseCard onto the tile's GameCard, marks it as the player's, resets its sides and refreshes
 * its sprites.
 */
using UnityEngine;

public class DrawCard : MonoBehaviour {
	public GameObject card;
	private CardSource card_source;

	private Card next_card;
	// Use this for initialization
	void Start () {
		// drawRandomCard reads remaining_cards, which CardSource builds only in its own Start.
		card_source = (CardSource) this.gameObject.GetComponent("CardSource");
		this.randomizeFirstThreeCards();
	}

	private void randomizeFirstThreeCards() {
		Debug.Log ("initializing sprites for player hand");
		GameObject tile1 = GameObject.FindGameObjectWithTag("Tile1");
		Debug.Log("Tile 1: " + tile1);
		this.drawCardToHand(tile1);
		GameObject tile2 = GameObject.FindGameObjectWithTag("Tile2");
		Debug.Log("Tile 2: " + tile2);
		this.drawCardToHand(tile2);
		GameObject tile3 = GameObject.FindGameObjectWithTag("Tile3");
		Debug.Log("Tile 3: " + tile3);
		this.drawCardToHand(tile3);
	}

	public void drawCardToHand(GameObject tile) {
		Debug.Log ("drawing card to hand");
		// The deck must not be empty here, since an empty deck yields null; newCardAt checks
		// remaining_cards before calling.
		Card card = card_source.drawRandomCard();
		Debug.Log ("Card is: " + card.baseCard.name);
		GameObject game_controller_object = GameObject.Find("GameController");
		Debug.Log("Game controller object is: " + game_controller_object);
		GameController game_controller = (GameController)game_controller_object.GetComponent("GameController");
		Debug.Log ("Game controller script is: " + game_controller);
		GameCard game_card = tile.GetComponent<GameCard>();
		Debug.Log("Game Card is" + game_card);
		game_card.baseCard = card.baseCard;
		game_card.belongs_to_player = true;
		game_card.card = card;
		// This uses the same reCalcSides call with an empty element and 0 that the tactics use
		// after each comparison, and it runs before the sprites are set.
		game_card.card.reCalcSides(string.Empty, 0);
		game_card.setSprites();
		Debug.Log("Set the card details: " + game_card.card);
	}
	
	
	// Update is called once per frame
	void Update () {
	}

	public void newCardAt(Vector3 position, Quaternion rotation) {
		if (card_source.remaining_cards.Count == 0) {
			return;
		}
		GameObject card_object = (GameObject)Instantiate(card, position, rotation);
		this.drawCardToHand(card_object);
	}
}
