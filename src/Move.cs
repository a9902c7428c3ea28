/*
 * Pairs a card with the grid cell it would be placed in.
 */
using UnityEngine;

public class Move {
	public Card card;
	public GridPosition position;

	public Move(Card c, GridPosition p) {
		card = c;
		position = p;
	}
}
