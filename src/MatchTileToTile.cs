/*
 * Makes this card object mirror the card on other_tile by copying its owner, base card and card,
 * then redrawing through GameCard. Start does a plain copy; later calls to match also flip the
 * card and restyle it.
 */
using UnityEngine;

public class MatchTileToTile : MonoBehaviour {


	public GameObject other_tile;

	// Use this for initialization
	void Start () {
		match (true);
	}

	/// <summary>
	/// Always shows the copy as an enemy card, with its sides recalculated for the given type and
	/// amount. It flips only when this tile belonged to the player before.
	/// </summary>
	public void matchWithElementalModifier(string type, int amount) {
		Debug.Log ("Trying to match with elemental modifier");

		GameCard otherGameCard = other_tile.GetComponent<GameCard> ();
		GameCard myGameCard = GetComponent<GameCard> ();
		bool myBelongs = myGameCard.belongs_to_player;

		myGameCard.belongs_to_player = false;
		myGameCard.baseCard = otherGameCard.baseCard;
		myGameCard.card = otherGameCard.card;
		myGameCard.card.reCalcSides (type, amount);

		myGameCard.setSprites ();

		if (myBelongs != myGameCard.belongs_to_player) {
			myGameCard.rotateAll (new Vector3(0, 0, 180), 0);
		}

		myGameCard.toggleColors ();
		myGameCard.updateSpritesForElementalComparison ();


	}

	public void match(bool initial=false) {
		GameCard otherGameCard = other_tile.GetComponent<GameCard> ();
		GameCard myGameCard = GetComponent<GameCard> ();

		myGameCard.belongs_to_player = otherGameCard.belongs_to_player;
		myGameCard.baseCard = otherGameCard.baseCard;
		myGameCard.card = otherGameCard.card;
		myGameCard.setSprites ();

		if (!initial) {
			myGameCard.rotateAll (new Vector3(0, 0, 180), 0);
			myGameCard.updateSpritesForElementalComparison();
			myGameCard.toggleColors ();
		}

	}

	// Update is called once per frame
	void Update () {

	}
}
