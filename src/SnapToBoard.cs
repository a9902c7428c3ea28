using UnityEngine;

public class SnapToBoard : MonoBehaviour {


	Clickable clickable;
	bool interactable;
	// Use this for initialization
	void Start () {
		clickable = gameObject.GetComponent ("Clickable") as Clickable;
		interactable = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown() {

		// A refused press clears interactable so the matching OnMouseUp does nothing.
		if (!clickable.canClick ()) {
			interactable = false;
			Debug.Log("snap to board can not click");
			return;
		}

		//if able to click:
		interactable = true;

		//transform the card when being dragged
		gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(-0.06f, -0.06f, 0);

		//tint the board when a card bring moved
		GameObject board = GameObject.Find ("Board");
		TileGrid script = board.GetComponent<TileGrid> ();
		GameCard my_card = this.GetComponent<GameCard> ();

		// Tints the board for the dragged card's element. OnMouseUp clears the tint again with an
		// empty element and 0.
		script.modifyBoardByElement (my_card.card.getElementString (), my_card.card.getElementValue());
	}
	
	
	void OnMouseUp() {

		if (!interactable) {
			return;
		}

		//When dragging is over
		SavedTransformData data = gameObject.GetComponent(typeof(SavedTransformData)) as SavedTransformData;

		// validBoardLocation calls addTile when the card touches the board, so it must run only
		// once per drop.
		if (validBoardLocation ()) {
			GameObject deck = GameObject.Find("Deck");
			DrawCard script = deck.GetComponent(typeof(DrawCard)) as DrawCard;
			// A valid drop deals a new card into the hand slot this card held at Start.
			script.newCardAt(data.savedPosition, data.savedRotation);
		} else {

			//resetting the size of the card
			gameObject.transform.localScale = data.savedLocalScale;
			// Restores scale and position but not rotation.
			gameObject.transform.position = data.savedPosition;
		}

		GameObject board = GameObject.Find ("Board");
		TileGrid script_board = board.GetComponent<TileGrid> ();

		script_board.modifyBoardByElement (string.Empty, 0);

	} 
	
	
	/// <summary>
	/// Returns true only when this card's collider touches the board's and addTile accepts the
	/// card. addTile is called for its effect, not just as a check.
	/// </summary>
	public bool validBoardLocation() {
		
		GameObject board = GameObject.Find("Board");
		BoxCollider2D collider1 = board.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
		
		BoxCollider2D collider2 = gameObject.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
		
		//check if card is in the borad
		bool result = collider1.IsTouching(collider2);
		if (result){
			TileGrid script = board.GetComponent(typeof(TileGrid)) as TileGrid;

			result = script.addTile(gameObject);
		}
		
		return result;
	}
}
