using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>Tiles of given numbers put on the board of a started match, as PlayCard puts the
/// enemy's: from the scene's enemy tile prefab, through TileGrid.addTile.</summary>
public static class Board {
	static int next_base_id = 900;

	public static BaseCard Base(int top, int right, int bottom, int left, string element = "", int bonus = 0) {
		BaseCard base_card = new BaseCard { baseId = next_base_id++, top = top, right = right, bottom = bottom, left = left, element = element, elementValue = bonus };
		Play.Find<GameController>("GameController").baseCards.Add(base_card);
		return base_card;
	}

	public static GameObject Place(int row, int column, bool player, int top, int right, int bottom, int left, string element = "", int bonus = 0) {
		GameObject tile = (GameObject)Object.Instantiate(Play.Find<PlayCard>("EnemyAI").prefab_card, Vector3.zero, Quaternion.identity);
		GameCard game_card = tile.GetComponent<GameCard>();
		game_card.baseCard = Base(top, right, bottom, left, element, bonus);
		game_card.card = new Card { baseId = game_card.baseCard.baseId, baseCard = game_card.baseCard };
		game_card.card.reCalcSides(string.Empty, 0);
		game_card.belongs_to_player = player;
		game_card.setSprites();
		game_card.toggleColors();
		Play.Grid().addTile(tile, row, column);
		return tile;
	}

	/// <summary>The enemy's next draws are cards of this base card.</summary>
	public static void EnemyDraws(BaseCard base_card) {
		Play.Find<EnemyCardSource>("EnemyDeck").remaining_cards = new ArrayList(Enumerable.Range(0, 3).Select(i => new Card { baseId = base_card.baseId }).ToList());
	}

	public static bool Mine(int row, int column) { return Play.Cell(row, column).belongs_to_player; }
}
