/*
 * Runs the end-of-game tally. After a half-second delay the object moves to a fixed spot and walks
 * every grid tile. For each tile it tints the card white or black by owner, plays the matching
 * sound and raises the player or monster counter. A Fire1 press during the tally sets skip, which
 * drops the half-second wait before each remaining tile so they resolve together. Once every tile
 * is counted it starts the controller's ending popup.
 */
using UnityEngine;
using System.Collections;

public class AnimateFinalScore : MonoBehaviour {
	public AudioClip player_point;
	public AudioClip monster_point;
	public GameObject player_object;
	public GameObject monster_object;
	
	private int monster_score;
	private int player_score;
	private Vector3 score_location;
	private TextMesh monster_text;
	private TextMesh player_text;
	private AudioSource source;
	/// <summary>
	/// Once set, skip is never cleared, so every later tile in the tally loses its delay.
	/// </summary>
	private bool skip;
	private bool animating;
	// Use this for initialization
	void Start () {
		skip = false;
		animating = false;
		monster_score = 0;
		player_score = 0;
		source = GetComponent<AudioSource>();
		score_location = new Vector3(-8.89f, 1.06f, 0);
		player_text = player_object.GetComponent<TextMesh>();
		Renderer renderer = player_text.GetComponent<Renderer>();
		renderer.sortingLayerName = "PopUp";
		renderer.sortingOrder = 2;

		monster_text = monster_object.GetComponent<TextMesh>();
		Renderer renderer2 = monster_text.GetComponent<Renderer>();
		renderer2.sortingLayerName = "PopUp";
		// The monster text sorts one above the player text inside the same PopUp layer.
		renderer2.sortingOrder = 3;

	}
	
	// Update is called once per frame
	void Update () {
		// A press before beginScoring has set animating is ignored.
		if (Input.GetButtonDown("Fire1") && animating) {
			this.skipToEnd();
		}
	}

	private void skipToEnd() {
		skip = true;
	}
	 
	public IEnumerator beginScoring(GameObject board, GameController c) {
		yield return new WaitForSeconds(0.5f);
		animating = true;
		transform.position = score_location;
		TileGrid grid = board.GetComponent<TileGrid>();
		StartCoroutine(this.addScore(grid, c));
	}

	private IEnumerator addScore(TileGrid grid, GameController c) {
		// The outer loop runs over the second index, so the first index is swept fully before the
		// second index advances.
		for (int j = 0; j < grid.tiles.GetLength(1); j++) {
			for (int i = 0; i < grid.tiles.GetLength(0); i++) {
				if (!skip) {
					yield return new WaitForSeconds(0.5f);
				}
				// Every cell must hold a card object with a GameCard at this point, because the
				// component is read without a check.
				GameObject tile = grid.tiles[i,j];
				GameCard card = tile.GetComponent<GameCard>();
				this.changeColor(card);
				this.updateScore(card);
			}
		}

		// This final wait is kept even when skipping, so the popup always starts half a second
		// after the last tile.
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(c.displayEndingPopup());
	}

	private void updateScore(GameCard card) {
		if (card.belongs_to_player) {
			player_score ++;
			player_text.text = player_score.ToString();
		}
		else {
			monster_score++;
			monster_text.text = monster_score.ToString();
		}
	}

	private void changeColor(GameCard card) {
		Color c;
		if (card.belongs_to_player) {
			c = Color.white;
			source.PlayOneShot(player_point, 1);
		} else {
			c = Color.black;
			source.PlayOneShot(monster_point, 1);
		}
		// An alpha of 0.5 applies the owner colour at half opacity to every child sprite of the
		// card.
		c.a = 0.5f;
		foreach (SpriteRenderer child in card.GetComponentsInChildren<SpriteRenderer> ()) {
			child.color = c;
		}
	}
}
