/*
 * Each test plays against a started quick match. Board.Place sets tiles of chosen numbers through
 * TileGrid.addTile, so every placement is resolved as a played tile would be. The tests check
 * captures and chains, the element arithmetic on Card, dragging and dropping, when drags are
 * refused, word wrapping, and the camera's letterboxing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, in a started quick match.</summary>
public class RuleTests {
	/// <summary>
	/// xUnit builds a new instance for each test and each theory row, so every one begins in a
	/// freshly built GameView.
	/// </summary>
	public RuleTests() { Play.Start("GameView"); }

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void HigherFacingSideCapturesInEachDirectionAndCascades(bool player_places) {
		bool other = !player_places;
		// Only the facing side is low: the placer's top meets a north tile's top when the player
		// places, its bottom when the enemy does (enemy tiles lie turned over).
		int low = 4, tie = 5, high = 9;
		if (player_places) {
			Board.Place(3, 2, other, low, high, high, high);
			Board.Place(4, 2, other, 3, high, high, high);
			Board.Place(1, 2, other, high, high, tie, high);
			Board.Place(2, 3, other, high, low, high, high);
			Board.Place(2, 1, other, high, high, high, low);
		} else {
			Board.Place(3, 2, other, high, high, low, high);
			Board.Place(4, 2, other, high, high, 3, high);
			Board.Place(1, 2, other, tie, high, high, high);
			Board.Place(2, 3, other, high, high, high, low);
			Board.Place(2, 1, other, high, low, high, high);
		}
		// The tile at (2, 2) touches (1, 2), (3, 2), (2, 1) and (2, 3) but not (4, 2). So (4, 2)
		// can change hands only in the chain from the captured (3, 2), and the tie 5 at (1, 2)
		// shows that equal sides do not capture.
		Board.Place(2, 2, player_places, 5, 5, 5, 5);
		Assert.Equal(player_places, Board.Mine(3, 2));
		Assert.Equal(player_places, Board.Mine(4, 2));
		Assert.Equal(other, Board.Mine(1, 2));
		Assert.Equal(player_places, Board.Mine(2, 3));
		Assert.Equal(player_places, Board.Mine(2, 1));
	}

	[Fact]
	public void ElementsRaiseOrLowerTheSidesAgainstAnotherElement() {
		Card ice = new Card { baseCard = new BaseCard { top = 6, right = 5, bottom = 1, left = 4, element = "ice", elementValue = 2 }, modTop = 1 };
		// Fire beats ice, so each side drops by 2: top 6 plus modTop 1 gives 5, right 5 gives 3,
		// bottom 1 gives -1 and left 4 gives 2. A side may go below zero.
		ice.reCalcSides("fire", 2);
		Assert.Equal(new[] { 5, 3, -1, 2, -1 }, new[] { ice.top_num, ice.right_num, ice.bottom_num, ice.left_num, ice.modifier_direction });
		// Ice beats earth, so the sides rise by 3 from the base values, not from the lowered ones:
		// 6+1+3 is 10, 5+3 is 8, 1+3 is 4 and 4+3 is 7.
		ice.reCalcSides("earth", 3);
		Assert.Equal(new[] { 10, 8, 4, 7, 1 }, new[] { ice.top_num, ice.right_num, ice.bottom_num, ice.left_num, ice.right_direction });
		// Water neither beats nor loses to ice, so its value is ignored and only modTop remains:
		// 7, 5, 1, 4 with direction 0.
		ice.reCalcSides("water", 2);
		Assert.Equal(new[] { 7, 5, 1, 4, 0 }, new[] { ice.top_num, ice.right_num, ice.bottom_num, ice.left_num, ice.modifier_direction });
		// A value of 0 leaves the top at 7, even against the element that beats ice.
		ice.reCalcSides("fire", 0);
		Assert.Equal(7, ice.top_num);
		// reCalcTop changes the top alone, from 7 to 5, and leaves right at 5 with direction 0.
		ice.reCalcTop("fire", 2);
		Assert.Equal(new[] { 5, 5, -1, 0 }, new[] { ice.top_num, ice.right_num, ice.top_direction, ice.right_direction });
		// The pairs form a ring in which each element beats the next. The strong element's value
		// of 1 takes a tile of the weak element from 5 to 4.
		foreach (var (strong, weak) in new[] { ("fire", "ice"), ("ice", "earth"), ("earth", "lightning"), ("lightning", "water"), ("water", "fire") }) {
			Card card = new Card { baseCard = new BaseCard { top = 5, element = weak } };
			card.reCalcSides(strong, 1);
			Assert.Equal(4, card.top_num);
		}
	}

	[Fact]
	public void DraggingAnElementalTileLowersTheExposedSidesOfTheTilesItBeats() {
		GameObject ice = Board.Place(0, 0, false, 6, 5, 1, 4, "ice", 2);
		Board.Place(0, 1, false, 6, 5, 1, 4, "ice", 2);
		GameCard hand = GameObject.FindGameObjectWithTag("Tile1").GetComponent<GameCard>();
		hand.baseCard = hand.card.baseCard = Board.Base(7, 4, 6, 5, "fire", 2);
		// WorldToScreenPoint turns the hand tile's world position into the screen point that
		// Engine.Press needs.
		Vector3 slot = Camera.main.WorldToScreenPoint(hand.transform.position);
		Engine.Press(slot);
		Engine.Step();
		Assert.Contains("E ice 6 5 -v 4 ", Play.Screen());
		Assert.Equal(-1, ice.GetComponent<GameCard>().card.bottom_num);
		// After the move and release, the ice bottom is back to its base 1. The count of 23 empty
		// cells, the same as after the two placements, shows that this drag added no tile.
		Engine.Move(slot + new Vector3(0f, -300f, 0f));
		Engine.Step();
		Engine.Release();
		Engine.Step();
		Assert.Equal(1, ice.GetComponent<GameCard>().card.bottom_num);
		Assert.Contains("E ice 6 5 1 4 ", Play.Screen());
		Assert.Equal(23, Play.Grid().getEmptyCells().Count);
	}

	[Fact]
	public void DropLandsOnTheCellUnderItAndAnOccupiedCellSendsItBack() {
		GameObject tile = GameObject.FindGameObjectWithTag("Tile2");
		Play.Do("drag 2 4 0");
		Assert.Same(tile, Play.Grid().tiles[4, 0]);
		// Only x and y are compared; z is left out.
		Assert.Equal(new Vector3(-14.27f, 5.76f), new Vector3(tile.transform.position.x, tile.transform.position.y));
		GameObject occupied = Play.Grid().tiles[4, 0];
		GameObject hand = GameObject.FindGameObjectWithTag("Tile1");
		Play.Do("drag 1 4 0");
		Assert.Same(occupied, Play.Grid().tiles[4, 0]);
		Assert.Equal(Scenes.HandSlots[0], hand.transform.position);
		Assert.Null(hand.transform.parent);
		Assert.Equal("failure", Play.Find<AudioSource>("Board").played.Last().name);
		// A board of tile size 1 maps the drop point to the cell under it too.
		Play.Grid().tile_size = 1f;
		GameObject third = GameObject.FindGameObjectWithTag("Tile3");
		third.transform.position = Scenes.BoardCentre + new Vector3(1f, -2f, 0f);
		Assert.True(Play.Grid().addTile(third));
		Assert.Same(third, Play.Grid().tiles[0, 3]);
	}

	[Fact]
	public void DragIsRefusedOutOfTurnWhileTheOptionsAreOpenAndBeforeTheTutorialAllowsIt() {
		Play.Find<WatchTurns>("GameController").playerTurn = false;
		Play.Do("drag 1 0 0");
		Play.Find<WatchTurns>("GameController").playerTurn = true;
		Play.Do("press MenuButton", "drag 1 0 0");
		Assert.Equal(25, Play.Grid().getEmptyCells().Count);
		Play.Do("press ResumeButton", "drag 1 0 0");
		// The count falls by two after a single drop, so another tile is placed before the command
		// returns.
		Assert.Equal(23, Play.Grid().getEmptyCells().Count);
		// Play.Start rebuilds the scene. In the tutorial, a drop on (3, 2) is refused until the
		// guided clicks allow it.
		Play.Start("TutorialGameView");
		Play.Do("drag 1 3 2");
		Assert.Equal(25, Play.Grid().getEmptyCells().Count);
	}

	[Fact]
	public void WordWrapBreaksBetweenWordsWithinTheRowLimitAndKeepsLineBreaks() {
		TextMesh text = Play.Find<TextMesh>("TauntText");
		WordWrap wrap = text.GetComponent<WordWrap>();
		// The line that follows tests three things: the 30-letter word, though longer than the
		// limit, stays whole on its own line; the double line break keeps its empty line; and no
		// other line is split inside a word.
		wrap.rowLimit = 2f;
		string word = new string('w', 30);
		text.text = "one two three four five six seven eight\n\n" + word + " nine";
		wrap.wrap();
		string[] lines = text.text.Split('\n');
		Assert.Equal(new[] { "one two three four", "five six seven eight", "", word, "nine" }, lines);
	}

	[Theory]
	[InlineData(1024, 768, 0f, 0.125f, 1f, 0.75f)]
	[InlineData(2520, 1080, 0.11904764f, 0f, 0.7619048f, 1f)]
	public void CameraKeepsSixteenByNineWithBarsOnTheLongerSide(int width, int height, float x, float y, float w, float h) {
		// At 1024 by 768, a 16:9 picture needs 576 of the 768 rows, so the height is 0.75 and y is
		// 0.125. At 2520 by 1080, it needs 1920 of the 2520 columns, so the width is 0.7619 and x
		// is 0.1190.
		UnityEngine.Screen.width = width;
		UnityEngine.Screen.height = height;
		// Screen size is static and shared with later tests, so the finally block restores 1600 by
		// 900 even when the assert fails.
		try {
			Play.Start("Credits");
			Rect rect = Camera.main.rect;
			Assert.Equal(new[] { x, y, w, h }, new[] { rect.x, rect.y, rect.width, rect.height }, new FloatComparer());
		} finally {
			UnityEngine.Screen.width = 1600;
			UnityEngine.Screen.height = 900;
		}
	}

	/// <summary>
	/// Floats within 1e-4 count as equal. GetHashCode returns 0 for every value, so values equal
	/// under that tolerance never differ in hash.
	/// </summary>
	class FloatComparer : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4f; }
		public int GetHashCode(float f) { return 0; }
	}
}
