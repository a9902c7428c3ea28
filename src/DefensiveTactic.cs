/*
 * Enemy tactic that prefers cells boxed in by board edges or existing cards. findDefensiveMoves
 * rates every empty cell for each of the three hand cards by how many of its four sides are
 * closed, and keeps all moves tied at the highest count. findMostDefensiveMove then chooses among
 * them by how weak the card's open sides are.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefensiveTactic : Tactic {
	public DefensiveTactic(string[] taunt) : base(taunt) {}

	public override Move chooseMove () {
		List<Move> moves = findDefensiveMoves();
		if (moves.Count == 0) {
			Debug.Log("can't find a defensive move!");
			return null;
		}
		Move defensive_move = findMostDefensiveMove(moves);
		displayTaunt(null);
		return defensive_move;
	}

	private List<Move> findDefensiveMoves() {
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		List<GridPosition> empty_cells = tile_grid.getEmptyCells();
		List<Move> moves = new List<Move>();
		// Because max starts at 0, cells with no closed side are still collected until a higher
		// count appears.
		int max = 0;
		for (int i = 0; i < 3; i++) {
			Card card = enemy_hand.getCard(i);
			for (int j = 0; j < empty_cells.Count; j++) {
				GridPosition slot = new GridPosition(empty_cells[j].first_index, empty_cells[j].second_index);
				Move move = new Move(card, slot);
				
				// For example, a corner cell on an empty board scores 2 from its two edges, while
				// a fully surrounded cell scores 4 and clears every earlier candidate.
				if (this.getDefensiveRating(slot) == max) {
					moves.Add(move);
				} else if (this.getDefensiveRating(slot) > max) {
					max = this.getDefensiveRating(slot);
					moves.Clear();
					moves.Add(move);
				}
			}
		}
		return moves;
	}

	/// <summary>
	/// Returns 0 to 4, one point for each side that is either the board edge or already holds a
	/// card.
	/// </summary>
	private int getDefensiveRating(GridPosition slot) {
		int counter = 0;
		int index_x = slot.first_index;
		int index_y = slot.second_index;

		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		GameObject card_north = tile_grid.getNorth(index_x, index_y);
		GameObject card_south = tile_grid.getSouth(index_x, index_y);
		GameObject card_east = tile_grid.getEast(index_x, index_y);
		GameObject card_west = tile_grid.getWest(index_x, index_y);

		if (index_x == 0 || card_south != null) {
			counter++;
		}
		if (index_x == tile_grid.tiles.GetLength(0) - 1 || card_north != null) {
			counter++;
		}
		if (index_y == 0 || card_west != null) {
			counter++;
		}
		if (index_y == tile_grid.tiles.GetLength(1) - 1 || card_east != null) {
			counter++;
		}
		return counter;
	}
}
