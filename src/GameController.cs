using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Quick match against ApplicationModel.enemy_id: loads the cards and the enemy, hands out the
/// card sprites, ends turns and scores the full board. A click after the results leaves for
/// EndCutscene.
/// </summary>
public class GameController : Controller {
	public Enemy enemy;
	public List<BaseCard> baseCards;
	public List<Card> playerCards;
	public List<Card> enemyCards;
	public GameObject name_obj;
	public bool resultsDisplayed;
	protected AudioSource source;
	public Sprite[] digits;
	public Sprite[] elements;

	private bool scoring_started;

	// Use this for initialization
	void Start () {
		this.resultsDisplayed = false;
		this.source = GetComponent<AudioSource>();
		GameObject en_name = GameObject.Find("EnemyName");
		Renderer en_name_renderer = en_name.GetComponent<Renderer>();
		en_name_renderer.sortingLayerName = "OnBoard";
		TextAsset baseCardsAsset = Resources.Load("xml/baseCards") as TextAsset;
		this.baseCards = BaseCardCollection.DeserializeFromString(baseCardsAsset.text).baseCards;
		TextAsset playerCardsAsset = Resources.Load("xml/playerCards") as TextAsset;
		this.playerCards = CardCollection.DeserializeFromString(playerCardsAsset.text).cards;
		TextAsset enemyCardsAsset = Resources.Load("xml/enemyCards") as TextAsset;
		this.enemyCards = CardCollection.DeserializeFromString(enemyCardsAsset.text).cards;
		TextAsset enemiesAsset = Resources.Load("xml/enemies") as TextAsset;
		this.enemies = EnemyCollection.DeserializeFromString(enemiesAsset.text).enemies;
		this.enemy = this.getEnemy(ApplicationModel.enemy_id);
		Debug.Log("Loaded " + this.enemies.Count + " enemies and chose " + this.enemy.name);
		// The last greeting is used, so the list must not be empty.
		this.taunt(this.enemy.greetings[this.enemy.greetings.Count - 1]);
		TextMesh em = this.name_obj.GetComponent<TextMesh>();
		em.text = this.enemy.name.Trim();
		this.loadCardsToEnemy(this.enemy);
		this.updateEnemySprite();
		this.digits = Resources.LoadAll<Sprite>("digits/");
		this.elements = Resources.LoadAll<Sprite>("elements/");
	}

	// Update is called once per frame
	void Update () {
		// resultsDisplayed is set only once the ending popup shows, so clicks that skip the
		// scoring do not leave the match.
		if (Input.GetButtonDown("Fire1")) {
			if (this.isGameOver() && this.resultsDisplayed) {
				ApplicationModel.player_won = this.didPlayerWin();
				ApplicationModel.demo_complete = ApplicationModel.player_won;
				AutoFade.LoadLevel("EndCutscene", 0.5f, 0.5f, Color.black);
			}
		}
	}

	/// <summary>
	/// Shows s trimmed in TauntText, then wraps it.
	/// </summary>
	public void taunt(string s) {
		GameObject taunt_text_box = GameObject.Find("TauntText");
		TextMesh tm = taunt_text_box.GetComponent<TextMesh>();
		tm.text = s.Trim();
		WordWrap wp = taunt_text_box.GetComponent<WordWrap>();
		wp.wrap();
	}

	/// <summary>
	/// Fills e.cards from enemyCards in card_ids order, matching cardId. Ids with no card are
	/// skipped.
	/// </summary>
	public void loadCardsToEnemy(Enemy e) {
		List<Card> cards = new List<Card>();
		foreach (int card_id in e.card_ids) {
			foreach (Card c in this.enemyCards) {
				if (c.cardId == card_id) {
					cards.Add(c);
					break;
				}
			}
		}
		e.cards = cards.ToArray();
	}

	public void updateEnemySprite() {
		GameObject boss = GameObject.Find("Boss");
		SpriteRenderer spriteRenderer = boss.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = this.GetEnemySprite(this.enemy.imageName);
	}

	/// <summary>
	/// Returns the base card with this id, or null when there is none.
	/// </summary>
	public BaseCard GetBaseCard(int baseId) {
		foreach (BaseCard b in this.baseCards) {
			if (b.baseId == baseId) {
				return b;
			}
		}
		return null;
	}

	public Sprite GetCardSprite(string imageName) {
		return Resources.Load<Sprite>("cards/" + imageName);
	}

	/// <summary>
	/// Light digit sprite for a player side: "light_0" to "light_9", a dash below 0 and a star
	/// above 9.
	/// </summary>
	public Sprite getDigit(int value) {
		return this.findSprite(this.digits, this.digitName("light", value));
	}

	/// <summary>
	/// Dark digit sprite for an enemy side, with the same dash and star as getDigit.
	/// </summary>
	public Sprite getDigitInverse(int value) {
		return this.findSprite(this.digits, this.digitName("dark", value));
	}

	private string digitName(string digit_set, int value) {
		if (value < 0) {
			return digit_set + "_dash";
		} else if (value > 9) {
			return digit_set + "_star";
		}
		return digit_set + "_" + value;
	}

	/// <summary>
	/// The gem "gem_" + element, or null for a card with no element.
	/// </summary>
	public Sprite getElementGem(string element) {
		if (string.IsNullOrEmpty(element)) {
			return null;
		}
		return this.findSprite(this.elements, "gem_" + element);
	}

	/// <summary>
	/// The bonus "plus_" + value, or null for no bonus.
	/// </summary>
	public Sprite getElementModifier(int value) {
		if (value == 0) {
			return null;
		}
		return this.findSprite(this.elements, "plus_" + value);
	}

	private Sprite findSprite(Sprite[] sprites, string sprite_name) {
		foreach (Sprite s in sprites) {
			if (s.name == sprite_name) {
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// The match is over once the board has no empty cell.
	/// </summary>
	public bool isGameOver() {
		TileGrid tile_grid = GameObject.Find("Board").GetComponent<TileGrid>();
		return tile_grid.getEmptyCells().Count == 0;
	}

	/// <summary>
	/// A tie is a loss, as in TileGrid.isPlayerWinning.
	/// </summary>
	public bool didPlayerWin() {
		TileGrid tile_grid = GameObject.Find("Board").GetComponent<TileGrid>();
		return tile_grid.isPlayerWinning();
	}

	/// <summary>
	/// Starts the final scoring once the board is full. AnimateFinalScore then calls
	/// displayEndingPopup.
	/// </summary>
	public void checkWin() {
		if (this.isGameOver() && !this.scoring_started) {
			this.scoring_started = true;
			GameObject board = GameObject.Find("Board");
			AnimateFinalScore final_score = GameObject.FindObjectOfType<AnimateFinalScore>();
			StartCoroutine(final_score.beginScoring(board, this));
		}
	}

	/// <summary>
	/// Called by TileGrid after the last flip of a move: hands the turn over, then checks for the
	/// end.
	/// </summary>
	public virtual void endTurnActions() {
		WatchTurns wt = this.GetComponent<WatchTurns>();
		wt.toggleTurn();
		this.checkWin();
	}

	/// <summary>
	/// Writes the outcome in "EndingPopUp" and moves it over the board. resultsDisplayed is set a
	/// frame later, so from then on a click leaves the match.
	/// </summary>
	public IEnumerator displayEndingPopup() {
		GameObject popup = GameObject.Find("EndingPopUp");
		TextMesh tm = popup.GetComponent<TextMesh>();
		if (this.didPlayerWin()) {
			tm.text = "You won!\n\nClick to continue.";
		} else {
			tm.text = "You lost!\n\nClick to continue.";
		}
		// The board's centre, in front of the tiles.
		popup.transform.position = new Vector3(-9.27f, 0.76f, -2f);
		yield return null;
		this.resultsDisplayed = true;
	}
}
