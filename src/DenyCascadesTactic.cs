/*
 * Enemy tactic that plays a card where the non-recursive cascade rating is zero, so that no
 * neighbouring enemy card is outnumbered on the compared side. It returns the first such move in
 * hand-then-cell order.
 */
using UnityEngine;
using System.Collections.Generic;

public class DenyCascadesTactic : Tactic {
	public DenyCascadesTactic(string[] taunt) : base(taunt) {}

	public override Move chooseMove() {
		List<Move> all_block_cascade_moves = findAllCascadeBlocks();
		if (all_block_cascade_moves.Count == 0) {
			return null;
		}
		displayTaunt(null);
		// There is no ranking here: the earliest hand card with any qualifying empty cell wins.
		return all_block_cascade_moves[0];
	}

	protected List<Move> findAllCascadeBlocks() {
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		List<GridPosition> empty_cells = tile_grid.getEmptyCells();
		List<Move> no_cascade_moves = new List<Move>();
		for (int i = 0; i < 3; i++) {
			Card card = enemy_hand.getCard(i);
			foreach (var slot in empty_cells) {
				Move m = new Move(card, slot);
				if (allowCascadeRating(m, false, new List<Card>()) == 0) {
					no_cascade_moves.Add(m);
				}
			}
		}
		return no_cascade_moves;
	}
}
