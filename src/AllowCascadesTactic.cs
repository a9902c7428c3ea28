/*
 * Enemy tactic that plays a card where the non-recursive cascade rating is above zero, and then
 * picks from those candidates the move with the highest recursive rating.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllowCascadesTactic : Tactic {
	public AllowCascadesTactic(string[] taunt) : base(taunt) {}

	public override Move chooseMove () {
		List<Move> all_cascades = findAllCascades();
		// An empty list means no pairing of a hand card and an empty cell rates above zero, so no
		// move is offered.
		if (all_cascades.Count == 0) {
			return null;
		}
		displayTaunt(null);
		return choseAllowCascadeMove(all_cascades, true);
	}

	protected List<Move> findAllCascades() {
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		List<GridPosition> empty_cells = tile_grid.getEmptyCells();
		List<Move> allow_cascade_moves = new List<Move>();
		// There are three hand slots, and getCard draws into an empty slot, so this scan can pull
		// cards from the enemy deck.
		for (int i = 0; i < 3; i++) {
			Card card = enemy_hand.getCard(i);
			foreach (var slot in empty_cells) {
				Move m = new Move(card, slot);
				if (allowCascadeRating(m, false, new List<Card>()) > 0) {
					allow_cascade_moves.Add(m);
				}
			}
		}
		return allow_cascade_moves;
	}
}
