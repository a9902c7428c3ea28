/*
 * Each test starts a fresh quick match, fixes the enemy's next draws to one base card with
 * Board.EnemyDraws and sets tiles with Board.Place. It then asks a tactic for its move and
 * compares the chosen cell as a (row, column) pair, where a null move means the tactic passes. The
 * taunts given to each tactic appear in TauntText, showing which one a move uses.
 */
using UnityEngine;
using Xunit;

/// <summary>The enemy's tactics in a started quick match, with a hand of chosen cards.</summary>
public class TacticTests {
	static readonly string[] Taunts = { "first", "behind", "ahead" };

	public TacticTests() { Play.Start("GameView"); }

	static (int, int) Cell(Move m) { return (m.position.first_index, m.position.second_index); }

	[Fact]
	public void AggressiveTacticsTakeACaptureOrPassToTheNextTactic() {
		// The board is empty, so there is nothing to capture and both aggressive tactics pass.
		Board.EnemyDraws(Board.Base(9, 1, 9, 9));
		Assert.Null(new AgressiveTactic(Taunts).chooseMove());
		Assert.Null(new AgressiveDefensiveTactic(Taunts).chooseMove());
		Board.Place(2, 2, true, 0, 0, 0, 0);
		// The weak right side faces west: only the move east of the player's tile covers it.
		Assert.Equal((2, 1), Cell(new AgressiveTactic(Taunts).chooseMove()));
		Assert.Equal("first", Play.Text("TauntText"));
		// This tactic instead takes (2, 3) and shows the third taunt.
		Assert.Equal((2, 3), Cell(new AgressiveDefensiveTactic(Taunts).chooseMove()));
		Assert.Equal("ahead", Play.Text("TauntText"));
	}

	[Fact]
	public void DefensiveTacticTakesTheMostCoveredCell() {
		Board.EnemyDraws(Board.Base(5, 5, 5, 5));
		// With no neighbours anywhere, the tie falls to (0, 0).
		Assert.Equal((0, 0), Cell(new DefensiveTactic(Taunts).chooseMove()));
		Board.Place(3, 1, false, 1, 1, 1, 1);
		Board.Place(1, 1, false, 1, 1, 1, 1);
		Board.Place(2, 2, false, 1, 1, 1, 1);
		// (2, 1) now has enemy tiles on three sides, more than any other empty cell.
		Assert.Equal((2, 1), Cell(new DefensiveTactic(Taunts).chooseMove()));
	}

	[Fact]
	public void CascadeTacticsSeekOrAvoidChains() {
		Board.EnemyDraws(Board.Base(5, 5, 5, 5));
		// With no tiles to chain through, AllowCascades passes.
		Assert.Null(new AllowCascadesTactic(Taunts).chooseMove());
		Board.Place(1, 0, false, 1, 9, 9, 9);
		Board.Place(0, 4, false, 9, 1, 9, 9);
		Board.Place(1, 4, false, 1, 9, 9, 9);
		Assert.Equal((0, 3), Cell(new AllowCascadesTactic(Taunts).chooseMove()));
		Assert.Equal((2, 0), Cell(new DenyCascadesTactic(Taunts).chooseMove()));
	}

	[Fact]
	public void EnemyTurnUsesItsFirstTacticWithAMoveAndPassesOnAFullBoard() {
		WatchTurns turns = Play.Find<WatchTurns>("GameController");
		PlayCard enemy = Play.Find<PlayCard>("EnemyAI");
		// Mossgrin's tactics: Agressive (nothing to capture), then DenyCascades.
		enemy.playCard();
		Assert.False(Board.Mine(0, 0));
		Assert.Equal("No chains for you.", Play.Text("TauntText"));
		// i % 5 is the row and i / 5 the column, so every empty cell is filled with an enemy tile.
		for (int i = 0; i < 25; i++) if (Play.Grid().tiles[i % 5, i / 5] == null) Board.Place(i % 5, i / 5, false, 1, 1, 1, 1);
		bool before = turns.playerTurn;
		enemy.playCard();
		// Even with no cell to play, the enemy's turn hands the turn back.
		Assert.Equal(!before, turns.playerTurn);
		Assert.Empty(Play.Grid().getEmptyCells());
	}
}
