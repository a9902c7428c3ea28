/*
 * Enemy tactic that plays a random one of the three hand cards on a random empty cell.
 */
using UnityEngine;

public class RandomTactic : Tactic {
	public RandomTactic(string[] taunt) : base(taunt) {}

	public override Move chooseMove () {
		Move move = new Move(this.chooseRandomCardFromHand(), this.chooseRandomIndex());
		// On a full board this returns a Move whose position is null, and the taunt is still
		// shown.
		if (move != null) {
			displayTaunt(null);
		}
		return move;

	}

	private Card chooseRandomCardFromHand() {
		// With int bounds the maximum is excluded, so the index is 0, 1 or 2.
		int hand_index = UnityEngine.Random.Range(0, 3);
		return enemy_hand.getCard(hand_index);
	}

	private GridPosition chooseRandomIndex() {
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		System.Collections.Generic.List<GridPosition> empty_cells = tile_grid.getEmptyCells();
		if (empty_cells.Count == 0) {
			return null;
		}
		int random_index = UnityEngine.Random.Range(0, empty_cells.Count);
		return empty_cells[random_index];
	}
}
