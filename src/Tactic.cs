/*
 * Base for the enemy's move-choosing strategies. The constructor finds Board and EnemyDeck by
 * name, and subclasses override chooseMove, returning null when they have no move. The shared
 * helpers test candidate moves against cards already on the TileGrid. canCapture and
 * allowCascadeRating apply the placed card's element to a neighbour through reCalcSides for each
 * comparison, then reset it with an empty element and 0. rateMoveDefensively penalises weak sides
 * left open, and displayTaunt chooses the line shown in the TauntText box.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Tactic {
	protected GameObject board;
	public EnemyHand enemy_hand;
	public GameObject enemy_deck;
	/// <summary>
	/// displayTaunt reads indices 0, 1 and 2, so at least three entries are needed.
	/// </summary>
	public string[] taunts;
	private int taunt_number;

	public Tactic(string[] t) {
		taunts = t;
		// Board and EnemyDeck must exist when a tactic is constructed, because Find returns null
		// otherwise and the GetComponent call below would throw.
		board = GameObject.Find ("Board");
		enemy_deck = GameObject.Find ("EnemyDeck");
		enemy_hand = (EnemyHand)enemy_deck.GetComponent("EnemyHand");
	}

	public virtual Move chooseMove() {
		return null;
	}

	/// <summary>
	/// Alternates lines on each call. If the box currently shows taunts[0], it switches to
	/// taunts[2] when the player is winning and to taunts[1] otherwise; any other text is replaced
	/// by taunts[0]. Over three calls the box goes taunts[0], then taunts[1] or taunts[2], then
	/// taunts[0] again.
	/// </summary>
	public void displayTaunt(string s) {
		GameObject taunt_text_box = GameObject.Find ("TauntText");
		TextMesh tm = taunt_text_box.GetComponent<TextMesh> ();
		// All whitespace is stripped on both sides, so line breaks added by wrapping do not
		// prevent the match.
		string taunt_text = Regex.Replace (tm.text, @"\s+", string.Empty);
		string first_taunt = Regex.Replace (taunts [0], @"\s+", string.Empty);
		if (taunt_text.Equals (first_taunt)) {
			GameObject board = GameObject.Find("Board");
			TileGrid tile_grid = (TileGrid) board.GetComponent("TileGrid");
			if (tile_grid.isPlayerWinning()) {
				tm.text = taunts [2].Trim ();
			}
			else {
				tm.text = taunts [1].Trim ();
			}
		}
		else {
			taunt_number++;
			tm.text = taunts [0].Trim ();
		}
		// A non-null s overrides the chosen line, but the alternation above has still run and
		// still decides what the next call sees.
		if (s != null) {
			tm.text = s.Trim();	
		}

		WordWrap wp = taunt_text_box.GetComponent<WordWrap>();
		wp.wrap();
	}

	/// <summary>
	/// Collects every hand-card and empty-cell pair where canCapture finds at least one adjacent
	/// player card beaten. The empty cells are fetched again for each card.
	/// </summary>
	protected List<Move> findAllAgressive() {
		List<Move> all_agressive_moves = new List<Move>();
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		for (int i = 0; i < 3; i++) {
			Card card = enemy_hand.getCard(i);
			List<GridPosition> empty_cells = tile_grid.getEmptyCells();
			for (int j = 0; j < empty_cells.Count; j++) {
				// The position is copied so that each Move holds its own GridPosition.
				GridPosition slot = new GridPosition(empty_cells[j].first_index, empty_cells[j].second_index);
				if (this.canCapture(card, slot)) {
					all_agressive_moves.Add(new Move(card, slot));
				}
			}
		}
		return all_agressive_moves;
	}

	/// <summary>
	/// The list must not be empty. Ratings are zero or negative, so the highest is the least
	/// exposed, and ties keep the earliest move because only a strictly greater value replaces it.
	/// </summary>
	protected Move findMostDefensiveMove (List<Move> moves) {
		Move max = moves[0];
		int max_val = this.rateMoveDefensively(max);
		foreach (Move m in moves) {
			int m_val = this.rateMoveDefensively(m);
			if (m_val > max_val) {
				max = m;
				max_val = m_val;
			}
		}
		return max;
	}

	/// <summary>
	/// For each side whose neighbouring cell lies on the board and is empty, a number below 5
	/// subtracts its distance from 5. North checks bottom_num, south top_num, east left_num and
	/// west right_num. For example, bottom_num 2 facing an open north cell gives -3, and a card
	/// with every side at 5 or above rates 0.
	/// </summary>
	public int rateMoveDefensively(Move m) {
		int rating = 0;

		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		m.card.reCalcSides(string.Empty, 0);
		GameObject north = tile_grid.getNorth(m.position.first_index, m.position.second_index);
		GameObject south = tile_grid.getSouth(m.position.first_index, m.position.second_index);
		GameObject east = tile_grid.getEast(m.position.first_index, m.position.second_index);
		GameObject west = tile_grid.getWest(m.position.first_index, m.position.second_index);
		
		// Board edges add nothing, because the index bound checks fail there.
		if (m.position.first_index < tile_grid.tiles.GetLength(0) - 1 && north == null && m.card.bottom_num < 5) {
			rating += m.card.bottom_num - 5;
		}
		if (m.position.first_index != 0 && south == null && m.card.top_num < 5) {
			rating += m.card.top_num - 5;
		}
		if (m.position.second_index < tile_grid.tiles.GetLength(1) - 1 && east == null && m.card.left_num < 5) {
			rating += m.card.left_num - 5;
		}
		if (m.position.second_index != 0 && west == null && m.card.right_num < 5) {
			rating += m.card.right_num - 5;
		}

		return rating;
	}


	/// <summary>
	/// The list must not be empty. Every move is scored with the recursive cascade rating using a
	/// fresh visited list, and the strictly best one is kept: the highest when maximize is true,
	/// the lowest otherwise. Ties keep the earlier move, and the first move is rated twice, once as
	/// the seed.
	/// </summary>
	protected Move choseAllowCascadeMove(List<Move> possible_moves, bool maximize) {
		Move first_move = possible_moves[0];
		int best_cascade_rating = allowCascadeRating(first_move, true, new List<Card>());
		foreach(Move m in possible_moves) {
			int m_cascade_rating = allowCascadeRating(m, true, new List<Card>());
			if (maximize) {
				if (m_cascade_rating > best_cascade_rating) {
					best_cascade_rating = m_cascade_rating;
					first_move = m;
				}
			}
			else {
				if (m_cascade_rating < best_cascade_rating) {
					best_cascade_rating = m_cascade_rating;
					first_move = m;
				}
			}
		}

		return first_move;
	}

	/// <summary>
	/// Counts neighbouring non-player cards that the moved card beats. For each direction, the
	/// neighbour's sides are recalculated with the moved card's element. If the moved card's number
	/// on the compared side is higher and the neighbour is not already in past_cards_checked, the
	/// rating gains 1. When recursive, the neighbour joins past_cards_checked and is rated at its
	/// own cell as if it were the moved card. For example, if A beats enemy B to the north and B
	/// beats enemy C, the rating is 2.
	/// </summary>
	protected int allowCascadeRating(Move m, bool recursive, List<Card> past_cards_checked) {
		int allow_cascade_rating = 0;
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		m.card.reCalcSides(string.Empty, 0);
		GameObject north = tile_grid.getNorth(m.position.first_index, m.position.second_index);
		GameObject south = tile_grid.getSouth(m.position.first_index, m.position.second_index);
		GameObject east = tile_grid.getEast(m.position.first_index, m.position.second_index);
		GameObject west = tile_grid.getWest(m.position.first_index, m.position.second_index);
		
		if (north != null) {
			GameCard card = north.GetComponent<GameCard>();
			if (!card.belongs_to_player) {
				card.card.reCalcSides(m.card.getElementString(), m.card.getElementValue());
				if (m.card.top_num > card.card.top_num && !past_cards_checked.Contains(card.card)){
					card.card.reCalcSides(string.Empty, 0);
					allow_cascade_rating++;
					// m.position.getNorth() is the neighbour's own cell, so the recursive call
					// looks at the cards around it.
					Move new_move = new Move(card.card,m.position.getNorth());
					if (recursive) {
						// past_cards_checked is shared across the whole recursion, so no card is
						// counted twice, and this also bounds how deep the calls go.
						past_cards_checked.Add(new_move.card);
						allow_cascade_rating += this.allowCascadeRating(new_move,recursive,past_cards_checked);
					}
				}
				// This reset runs whether or not the comparison passed, so no neighbour keeps the
				// borrowed element after rating.
				card.card.reCalcSides(string.Empty, 0);
			}
		}
		if (south != null) {
			GameCard card = south.GetComponent<GameCard>();
			if (!card.belongs_to_player) {
				card.card.reCalcSides(m.card.getElementString(), m.card.getElementValue());
				if (m.card.bottom_num > card.card.bottom_num && !past_cards_checked.Contains(card.card)){
					card.card.reCalcSides(string.Empty, 0);
					allow_cascade_rating++;
					Move new_move = new Move(card.card, m.position.getSouth());
					if (recursive) {
						past_cards_checked.Add(new_move.card);
						allow_cascade_rating += this.allowCascadeRating(new_move,recursive,past_cards_checked);
					}
				}
				card.card.reCalcSides(string.Empty, 0);
			}
		}
		if (east != null) {
			GameCard card = east.GetComponent<GameCard>();
			if (!card.belongs_to_player) {
				card.card.reCalcSides(m.card.getElementString(), m.card.getElementValue());
				if (m.card.right_num > card.card.right_num && !past_cards_checked.Contains(card.card)){
					card.card.reCalcSides(string.Empty, 0);
					allow_cascade_rating++;
					Move new_move = new Move(card.card, m.position.getEast());
					if (recursive) {
						past_cards_checked.Add(new_move.card);
						allow_cascade_rating += this.allowCascadeRating(new_move,recursive,past_cards_checked);
					}
				}
				card.card.reCalcSides(string.Empty, 0);
			}
		}
		if (west != null) {
			GameCard card = west.GetComponent<GameCard>();
			if (!card.belongs_to_player) {
				card.card.reCalcSides(m.card.getElementString(), m.card.getElementValue());
				if (m.card.left_num > card.card.left_num && !past_cards_checked.Contains(card.card)) {
					card.card.reCalcSides(string.Empty, 0);
					allow_cascade_rating++;
					Move new_move = new Move(card.card, m.position.getWest());
					if (recursive) {
						past_cards_checked.Add(new_move.card);
						allow_cascade_rating += this.allowCascadeRating(new_move,recursive,past_cards_checked);
					}
				}
			card.card.reCalcSides(string.Empty, 0);
			}
		}
		return allow_cascade_rating;
	}

	/// <summary>
	/// Returns true as soon as one adjacent player-owned card is beaten, checking north, south,
	/// east and west in that order. North compares bottom_num, south top_num, east left_num and
	/// west right_num. Each neighbour takes the placed card's element for its comparison and is
	/// reset on both paths.
	/// </summary>
	private bool canCapture(Card card, GridPosition slot) {
		//Compare CPU card to cards in play for northern slot
		card.reCalcSides(string.Empty, 0);
		TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
		GameObject card_north = tile_grid.getNorth(slot.first_index, slot.second_index);
		// Unity's implicit conversion of a GameObject to bool is false for null, so an empty
		// neighbouring cell is skipped.
		if (card_north) {
			GameCard game_card = card_north.GetComponent<GameCard>();
			if (game_card.belongs_to_player) {
				game_card.card.reCalcSides(card.getElementString(), card.getElementValue());
				if (card.bottom_num > game_card.card.bottom_num) {
					game_card.card.reCalcSides(string.Empty, 0);
					return true;
				}
				game_card.card.reCalcSides(string.Empty, 0);
			}
		}
		//Compare CPU card to cards in play for southern slot
		GameObject card_south = tile_grid.getSouth(slot.first_index, slot.second_index);
		if (card_south) {
			GameCard game_card = card_south.GetComponent<GameCard>();
			if (game_card.belongs_to_player) {
				game_card.card.reCalcSides(card.getElementString(), card.getElementValue());
				if (card.top_num > game_card.card.top_num) {
					game_card.card.reCalcSides(string.Empty, 0);
					return true;
				}
				game_card.card.reCalcSides(string.Empty, 0);
			}
		}
		//Compare CPU card to card in play for eastern slot
		GameObject card_east = tile_grid.getEast(slot.first_index, slot.second_index);
		if (card_east) {
			GameCard game_card = card_east.GetComponent<GameCard>();
			if (game_card.belongs_to_player) {
				game_card.card.reCalcSides(card.getElementString(), card.getElementValue());
				if (card.left_num > game_card.card.left_num) {
					game_card.card.reCalcSides(string.Empty, 0);
					return true;
				}
				game_card.card.reCalcSides(string.Empty, 0);
			}
		}
		//Compare CPU card to card in play for western slot
		GameObject card_west = tile_grid.getWest(slot.first_index, slot.second_index);
		if (card_west) {
			GameCard game_card = card_west.GetComponent<GameCard>();
			if (game_card.belongs_to_player) {
				game_card.card.reCalcSides(card.getElementString(), card.getElementValue());
				if (card.right_num > game_card.card.right_num) {
					game_card.card.reCalcSides(string.Empty, 0);
					return true;
				} 
				game_card.card.reCalcSides(string.Empty, 0);
			}
		}
		return false;
	}
}
