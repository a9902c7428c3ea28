/*
 * Drives the scripted tutorial match as a state machine on tutorial_state. Clicks in Update run
 * the handler for the current state. Text popups, guided player moves and scripted enemy moves
 * each advance the state through increaseState. Some states are entered only by timers from
 * pause_before_method or by endTurnActions after the board's capture animation. The state is a
 * float because of the 2.5 step, and since every value used is a whole number or a half, the exact
 * equality tests hold.
 */
using UnityEngine;
using System.Collections;

public class TutorialGameController : GameController {
	public float tutorial_state;
	public GameObject popUp;
	public GameObject moveHighlight;
	public Vector3 popUpDefault;
	public Vector3 popUpGone;

	protected Vector3 no_tile_text_pos;

	public GameObject enemy_deck;

	protected Vector3 tile_text_pos;
	protected GameObject popup_tile;
	protected GameObject popup_text;
	/// <summary>
	/// Popup text rowLimit with and without the tile picture; the no-tile methods store the current
	/// limit here before switching, and showTextWithTile restores it.
	/// </summary>
	protected float tile_word_wrap;
	protected float no_tile_word_wrap;
	protected TutorialTileGrid tile_grid;

	// Use this for initialization
	void Start () {
			GameObject board_obj = GameObject.Find ("Board");
			this.tile_grid = board_obj.GetComponent<TutorialTileGrid> ();
			this.resultsDisplayed = false;
			// The popup is expected to hold its text as child 0 and its tile picture as child 1.
			this.popup_tile = this.popUp.transform.GetChild (1).gameObject;
			this.popup_text = this.popUp.transform.GetChild (0).gameObject;
			this.no_tile_word_wrap = 4.5f;
			this.tile_word_wrap = 3.0f;
			this.tutorial_state = 0f;
			this.tile_text_pos = this.popup_text.transform.localPosition;
			this.no_tile_text_pos = new Vector3(-4.6f,4.5f,0f);
			source = GetComponent<AudioSource>();
			// -1 selects the tutorial enemy, which getEnemy uses below.
			ApplicationModel.enemy_id = -1;
			GameObject en_name = GameObject.Find("EnemyName");
			TextMesh ename = en_name.GetComponent<TextMesh>();
			Renderer en_name_renderer = ename.GetComponent<Renderer>();
			en_name_renderer.sortingLayerName = "OnBoard";
			TextAsset baseCardsAsset = Resources.Load("xml/baseCards") as TextAsset;
			BaseCardCollection baseCardsC = BaseCardCollection.DeserializeFromString(baseCardsAsset.text);
			baseCards = baseCardsC.baseCards;
			Debug.Log("Loaded " + baseCards.Count + " base cards");
			TextAsset playerCardsAsset = Resources.Load("xml/playerCards") as TextAsset;
			CardCollection playerCardsC = CardCollection.DeserializeFromString(playerCardsAsset.text);
			playerCards = playerCardsC.cards;
			Debug.Log("Loaded " + playerCards.Count + " player cards");
			TextAsset enemyCardsAsset = Resources.Load("xml/enemyCards") as TextAsset;
			CardCollection enemyCardsC = CardCollection.DeserializeFromString(enemyCardsAsset.text);
			enemyCards = enemyCardsC.cards;
			Debug.Log("Loaded " + enemyCards.Count + " enemy card");
			TextAsset enemiesAsset = Resources.Load("xml/enemies") as TextAsset;
			EnemyCollection enemiesC = EnemyCollection.DeserializeFromString(enemiesAsset.text);
			enemies = enemiesC.enemies;
			Debug.Log("Loaded " + enemies.Count + " enemies. First enemy has " + enemies[0].card_ids.Count + "cards");
			enemy = this.getEnemy (ApplicationModel.enemy_id);
			this.taunt(enemy.greetings[enemy.greetings.Count - 1]);
			TextMesh em = name_obj.GetComponent<TextMesh>();
			em.text = enemy.name.Trim();
			this.loadCardsToEnemy(this.enemy);
			Debug.Log("Loaded " + enemies.Count + " enemies and chose " + enemy.name);
			this.updateEnemySprite();
			this.digits = Resources.LoadAll<Sprite>("digits/");
			this.elements = Resources.LoadAll<Sprite>("elements/");
	}

	void Update () {
		if(Input.GetButtonDown("Fire1")) {
			// Once the game is over and results are shown, a click leaves the match: a win loads
			// ElementalTutorialGameView, and a loss returns to the cutscene with player_won false,
			// which shows its retry message.
			if(this.isGameOver() && resultsDisplayed) {
				if(this.didPlayerWin()) {
					ApplicationModel.player_won = this.didPlayerWin();
					AutoFade.LoadLevel("ElementalTutorialGameView",0.5f,0.5f,Color.black);
				} else {
					ApplicationModel.player_won = this.didPlayerWin();
					AutoFade.LoadLevel("TutorialCutscene",0.5f,0.5f,Color.black);
				}
			}
			Debug.Log("button press");
			// Only click-driven states appear here. States 2, 5, 6, 9, 11 and 12 are passed by
			// timers or turn ends, and clicks during them do nothing. From 14 on, no state handler
			// matches.
			if(tutorial_state == 0) {
				Debug.Log("state 0");
				this.state_zero();
			}else if(tutorial_state == 1) {
				this.state_one();
			}else if(tutorial_state == 2.5) {
				this.state_two_five();
			}else if(tutorial_state == 3) {
				this.state_three();
			}else if(tutorial_state == 4) {
				this.state_four();
			}else if(tutorial_state == 7) {
				this.state_seven();
			}else if(tutorial_state == 8) {
				this.state_eight();
			}else if(tutorial_state == 10) {
				this.state_ten();
			}else if(tutorial_state == 13) {
				this.state_thirteen();
			}
		}
	}

	public void increaseState() {
			tutorial_state++;
	}

	void state_zero() {
			this.showTextNoTileByHand("The three tiles to the left of the board are your hand.\n\nYour hand is randomly chosen from your deck. Once we have time for the whole story, I’ll teach you how to build your own deck.");
	}

	/// <summary>
	/// First scripted move: state 1 plays the enemy card at (3,3), and hidePopupAIMove moves to 2.
	/// After 1.75 s, state_two shows that tile; its popup call bumps the state to 3, and it then
	/// sets 2.5 so the next click runs state_two_five.
	/// </summary>
	void state_one() {
			this.stopPulsingHand ();
			TutorialCardSource tutorial_source = this.enemy_deck.GetComponent<TutorialCardSource>();
			Card tutorial_card = tutorial_source.getIbriannaCard();
			Move m = new Move(tutorial_card, new GridPosition(3,3));
			this.hidePopupAIMove(m, "Now I will place a tile.",1.75f,state_two);
	}

	/// <summary>
	/// Calls function after the given delay, giving the board time to animate before the next popup
	/// appears.
	/// </summary>
	protected IEnumerator pause_before_method(System.Action function, float seconds) {
		yield return new WaitForSeconds(seconds);
		function();
	}

	void state_two() {
			GameObject board = GameObject.Find ("Board");
			TileGrid tg = (TileGrid)board.GetComponent ("TileGrid");
			GameObject tile = tg.tiles [3, 3];
			this.showTextWithTile(tile,"Enemy tiles will appear upside-down and darker than your tiles.");
			// Overrides the increment inside showTextWithTile, which had just made the state 3.
			tutorial_state = 2.5f;
	}

	void state_two_five() {
			this.showTextWithTile(null,"You can capture an ememy tile by placing one of your tiles on the board next to it. \n\nIf the number on your tile that is facing the enemy’s tile is higher, you will capture their tile!");
			// Same pattern: showTextWithTile made it 3.5, and this sets 3 so the next click runs
			// state_three.
			tutorial_state = 3f;
	}


	void state_three() {
				this.showTextWithTile(null,"You can place any tile from your hand by clicking and dragging it to a square on the board.\n\nGo ahead, put one in the highlighted spot!");
	}

	void state_four() {
				this.showHighlight();
				// Leaves the state at 5 with the player's turn on; endTurnActions picks up once
				// the player's tile and its captures are done.
				this.hidePopupPlayerTurn("Try capturing my tile!");
	}

	/// <summary>
	/// Reached 1.5 s after the first guided move; shows the tile at (3,3) and moves to 7.
	/// </summary>
	void state_six() {
				this.hideHighlight();
				GameObject board = GameObject.Find ("Board");
				TileGrid tg = (TileGrid)board.GetComponent ("TileGrid");
				this.showTextWithTile(tg.tiles[3,3],"The enemy tile flipped!\n\nYour monster has claimed the other and it is yours for the duration of the match.\n\nTake a look at how the numbers flipped with the tile.");
	}

	void state_seven() {
				this.showTextNoTile("You and your opponent will take turns placing tiles from your hand onto the board until it is full. Each of you will try to capture as many tiles as possible.\n\nIt’s my turn - let me show you something else.");
	}

	void state_eight() {
				TutorialCardSource tutorial_source = this.enemy_deck.GetComponent<TutorialCardSource>();
				Card tutorial_card = tutorial_source.getIbriannaCard();
				Move m = new Move(tutorial_card, new GridPosition(4,2));
				// Moves the state to 9; after 3 s, state_nine shows its text and moves to 10.
				this.hidePopupAIMove(m, "Watch this!",3f, this.state_nine);
	}

	void state_nine() {
				this.showTextNoTile("This time I captured more than one of your tiles. When a captured tile captures another in turn, we call that a cascade.\n\nNow you try.");
	}

	void state_ten() {
				// Moves the highlight to a fixed world position for the second guided move.
				this.moveHighlight.transform.position = new Vector3(-6.77f, 5.76f, 1f);
				this.showHighlight();
				this.hidePopupPlayerTurn("Try cascading!");	
	}

	void state_twelve() {
				this.hideHighlight();
				this.showTextNoTile("Once the board is full, the player who controls the most tiles wins. \n\nPretty simple, right? \n\nLet’s finish the match. Beat me, and I’ll give you another lesson.");
	}

	void state_thirteen() {
				this.hidePopupAIMove(null,"Think you can win?",1.75f,null);
				// After this the state is 14, no click handler matches, and endTurnActions passes
				// turns back and forth as in a normal match.
				this.enableOptions();
	}

	/// <summary>
	/// TileGrid calls this after its capture animation. At states 5 and 11, the two guided player
	/// moves, the turn is not toggled; the state advances and the next popup follows 1.5 s later.
	/// At every other state toggleTurn flips the turn and checkWin runs.
	/// </summary>
	public override void endTurnActions() {
			if(tutorial_state != 5 && tutorial_state != 11) {
					WatchTurns wt = this.GetComponent<WatchTurns>();
					wt.toggleTurn(); //gives the player back their turn
					this.checkWin();
			} else if(tutorial_state == 5) {
					this.increaseState();
					StartCoroutine(this.pause_before_method(this.state_six,1.5f));
			} else if(tutorial_state == 11) {
					this.increaseState();
					StartCoroutine(this.pause_before_method(this.state_twelve,1.5f));
			}
	}

	/// <summary>
	/// Finds the three hand tiles by the tags Tile1 to Tile3 and starts their SizePulse;
	/// stopPulsingHand, called as state 1 begins, undoes this.
	/// </summary>
	protected void startPulsingHand() {
			GameObject tile1 = GameObject.FindGameObjectWithTag("Tile1");
			SizePulse sp1 = tile1.GetComponent<SizePulse>();
			sp1.pulse();
			GameObject tile2 = GameObject.FindGameObjectWithTag("Tile2");
			SizePulse sp2 = tile2.GetComponent<SizePulse>();
			sp2.pulse();
			GameObject tile3 = GameObject.FindGameObjectWithTag("Tile3");
			SizePulse sp3 = tile3.GetComponent<SizePulse>();
			sp3.pulse();
	}

	protected void stopPulsingHand() {
			GameObject tile1 = GameObject.FindGameObjectWithTag("Tile1");
			SizePulse sp1 = tile1.GetComponent<SizePulse>();
			sp1.stop_pulsing();
			GameObject tile2 = GameObject.FindGameObjectWithTag("Tile2");
			SizePulse sp2 = tile2.GetComponent<SizePulse>();
			sp2.stop_pulsing();
			GameObject tile3 = GameObject.FindGameObjectWithTag("Tile3");
			SizePulse sp3 = tile3.GetComponent<SizePulse>();
			sp3.stop_pulsing();
	}

	protected void showTextNoTileByHand(string text) {
			this.popUp.transform.position = this.popUpDefault;
			this.startPulsingHand();
			// Hides the popup's tile picture by setting alpha 0 on it and on every SpriteRenderer
			// under it.
			SpriteRenderer tile_renderer = this.popup_tile.GetComponent<SpriteRenderer> ();
			Color tile_box_color = tile_renderer.color;
			tile_box_color.a = 0;
			tile_renderer.color = tile_box_color;
			foreach (SpriteRenderer renderer in this.popup_tile.transform.GetComponentsInChildren<SpriteRenderer>()) {
					Color tile_detail_color = renderer.color;
					tile_detail_color.a = 0;
					renderer.color = tile_detail_color;
			}
			this.popup_text.transform.localPosition = this.no_tile_text_pos;
			TextMesh popup_tm = this.popup_text.GetComponent <TextMesh> ();
			popup_tm.text = text;
			WordWrap ww = this.popup_text.GetComponent <WordWrap> ();
			// Saves the current limit so showTextWithTile can restore it, then switches to the
			// wider no-tile limit.
			this.tile_word_wrap = ww.rowLimit;
			ww.rowLimit = this.no_tile_word_wrap;
			ww.wrap ();
			this.increaseState ();
	}

	protected void showTextNoTile(string text) {
			this.popUp.transform.position = this.popUpDefault;
			SpriteRenderer tile_renderer = this.popup_tile.GetComponent<SpriteRenderer> ();
			Color tile_box_color = tile_renderer.color;
			tile_box_color.a = 0;
			tile_renderer.color = tile_box_color;
			foreach (SpriteRenderer renderer in this.popup_tile.transform.GetComponentsInChildren<SpriteRenderer>()) {
					Color tile_detail_color = renderer.color;
					tile_detail_color.a = 0;
					renderer.color = tile_detail_color;
			}
			this.popup_text.transform.localPosition = this.no_tile_text_pos;
			TextMesh popup_tm = this.popup_text.GetComponent <TextMesh> ();
			popup_tm.text = text;
			WordWrap ww = this.popup_text.GetComponent <WordWrap> ();
			this.tile_word_wrap = ww.rowLimit;
			ww.rowLimit = this.no_tile_word_wrap;
			ww.wrap ();
			this.increaseState ();
	}

	protected void showTextWithTile(GameObject tile , string text) {
			this.popUp.transform.position = this.popUpDefault;
			// With a null tile the picture keeps whatever was last matched into it, so
			// state_two_five and state_three go on showing the tile set by state_two.
			if (tile) {
					MatchTileToTile m = this.popup_tile.GetComponent<MatchTileToTile> ();
					m.other_tile = tile;
					m.match (false);
			}
			foreach (SpriteRenderer renderer in this.popup_tile.transform.GetComponentsInChildren<SpriteRenderer>()) {
					Color color = renderer.color;
					color.a = 1;
					renderer.color = color;
			}
			this.popup_text.transform.localPosition = this.tile_text_pos;
			TextMesh popup_tm = this.popup_text.GetComponent <TextMesh> ();
			popup_tm.text = text;
			WordWrap ww = this.popup_text.GetComponent <WordWrap> ();
			ww.rowLimit = this.tile_word_wrap;
			ww.wrap ();
			this.increaseState ();
	}

	/// <summary>
	/// Hides the popup, shows the taunt, takes the turn from the player and has the enemy AI play
	/// the given move, or its own choice when m is null. next_state, if any, runs after delay
	/// seconds, while the state is incremented at once.
	/// </summary>
	protected void hidePopupAIMove(Move m, string taunt_string, float delay, System.Action next_state) {
			this.popUp.transform.position = this.popUpGone;
			this.taunt(taunt_string);
			WatchTurns wt = this.GetComponent<WatchTurns>();
			wt.playerTurn = false;

			GameObject enemyAI = GameObject.Find("EnemyAI");
			PlayCard pc = enemyAI.GetComponent<PlayCard>();
			if(m != null) {
				pc.takeTurn(m);
			} else {
				pc.takeTurn();
			}
				if(next_state != null){
						StartCoroutine(this.pause_before_method(next_state,delay));
				}
				this.increaseState();
	}

	protected void hidePopupPlayerTurn(string taunt_string) {
		this.popUp.transform.position = this.popUpGone;
		this.taunt(taunt_string);
		WatchTurns wt = this.GetComponent<WatchTurns>();
		wt.playerTurn = true;
		this.increaseState();
	}

	protected void enableOptions() {
		Transform t = GameObject.Find("MenuButton").transform;
		// Moves the menu button to a fixed on-screen position.
		t.position = new Vector3( 1.2f , -4.64f, 1.0f);
	}

	protected void showHighlight() {
		SpriteRenderer s_r = this.moveHighlight.GetComponent<SpriteRenderer>();
		Color highlight_color = s_r.color;
		highlight_color.a = 1;
		s_r.color = highlight_color;
	}

	protected void hideHighlight() {
		SpriteRenderer s_r = this.moveHighlight.GetComponent<SpriteRenderer>();
		Color highlight_color = s_r.color;
		highlight_color.a = 0;
		s_r.color = highlight_color;
	}

	/// <summary>
	/// Tells the loading scene to open the tutorial cutscene through
	/// ApplicationModel.level_to_load.
	/// </summary>
	public virtual void restart() {
		ApplicationModel.level_to_load = "TutorialCutscene";
		Application.LoadLevel("LoadingScene");

	}
}
