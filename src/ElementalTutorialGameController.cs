/*
 * Scripts the elemental tutorial match as a state machine driven by a float, tutorial_state, which
 * starts at -0.5. Start loads card, deck and enemy data from the xml resources and prepares the
 * popup. Each Fire1 press then runs the step for the current state, which shows text, plays a
 * scripted enemy tile or hands the player a guided turn. The player's turns in states 3 and 8 end
 * in endTurnActions, which jumps to the explanation steps four and nine instead of passing the
 * turn. The tile grid and the clickable read the same tutorial_state to decide where and when the
 * player may place a tile.
 */
using UnityEngine;

public class ElementalTutorialGameController : TutorialGameController {

	// Use this for initialization
	void Start () {
        //setup
        //find the board
        GameObject board = GameObject.Find("Board");
        resultsDisplayed = false;
        //set up accessor to tile grid
        tile_grid = board.GetComponent<TutorialTileGrid>();

        //setup the position of the text for the popup text box
        //first get the text box
        popup_tile = popUp.transform.GetChild(1).gameObject;
        // The popup_tile line above takes child 1 and this line takes child 0, so the popup's
        // first child must be the text and its second the tile preview.
        popup_text = popUp.transform.GetChild(0).gameObject;
        //setup the word wrap
        no_tile_word_wrap = 4.5f; 
        // Text wraps at 3.0 when it sits beside a preview tile and at 4.5 when it has the popup to
        // itself.
        tile_word_wrap = 3.0f;


        // -0.5 is the first state, so the opening Fire1 press runs state_neg_zero_five, which then
        // moves the state to 0.
        tutorial_state = -0.5f;
        //a little of both. the y position is still the same as default
        //the x position depends on whether a popup tile is being displayed
        tile_text_pos = popup_text.transform.localPosition;
       
        // tile_text_pos keeps the text's starting local position for popups that show a tile;
        // popups without a tile use this fixed position instead.
        no_tile_text_pos = new Vector3(-4.6f, 4.5f, 0.0f);


        //stuff to simulate a normal game
        source = GetComponent<AudioSource>();
        // getEnemy below reads this -1, so the tutorial opponent comes from that fixed id.
        ApplicationModel.enemy_id = -1;
        //get enemy name, set sorting layer to popup so it doesn't hide
        GameObject enemy_name_obj = GameObject.Find("EnemyName");
        TextMesh enemy_name = enemy_name_obj.GetComponent<TextMesh>();
        Renderer name_renderer = enemy_name.GetComponent<Renderer>();
        name_renderer.sortingLayerName = "OnBoard";

        TextAsset base_cards_asset = Resources.Load("xml/baseCards") as TextAsset;
        BaseCardCollection baseDeck = BaseCardCollection.DeserializeFromString(base_cards_asset.text);
        baseCards = baseDeck.baseCards;

        Debug.Log("Loaded " + baseCards.Count + " base cards");

        TextAsset player_cards_asset = Resources.Load("xml/playerCards") as TextAsset;
        CardCollection deck = CardCollection.DeserializeFromString(player_cards_asset.text);
        playerCards = deck.cards;

        Debug.Log("Loaded " + playerCards.Count + " player cards");

        TextAsset enemy_cards_asset = Resources.Load("xml/enemyCards") as TextAsset;
        CardCollection enemy_card_deck = CardCollection.DeserializeFromString(enemy_cards_asset.text);
        enemyCards = enemy_card_deck.cards;

        Debug.Log("Loaded " + enemyCards.Count + " enemy card");


        //gets information on every possible enemy
        TextAsset enemy_data = Resources.Load("xml/enemies") as TextAsset;
        EnemyCollection enemy_deserializer = EnemyCollection.DeserializeFromString(enemy_data.text);
        enemies = enemy_deserializer.enemies;
        // Indexing enemies[0] for the log means the enemies xml must hold at least one entry.
        Debug.Log("Loaded " + enemies.Count + " enemies. First enemy has " + enemies[0].card_ids.Count + "cards");

        enemy = this.getEnemy(ApplicationModel.enemy_id);
        // The opening taunt is the enemy's last greeting, so its greetings list must not be empty.
        taunt(enemy.greetings[enemy.greetings.Count - 1]);
        TextMesh name_to_show = name_obj.GetComponent<TextMesh>();
        name_to_show.text = enemy.name.Trim();



        loadCardsToEnemy(enemy);


        Debug.Log("Loaded " + enemies.Count + " enemies and chose " + enemy.name);


        //sets the image of the enemy to the enemy's image
        updateEnemySprite();

        digits = Resources.LoadAll<Sprite>("digits/");
        elements = Resources.LoadAll<Sprite>("elements/");
	}
	
	// Update is called once per frame
	void Update () {

        // Each Fire1 press both checks for a finished game and advances the tutorial. A finished
        // game with its results shown loads the cutscene, and only a win sets tutorial_complete.
        if (Input.GetButtonDown("Fire1"))
	     {
	         if (isGameOver() && resultsDisplayed) {
					if (didPlayerWin()) {
                        
						ApplicationModel.player_won = didPlayerWin();
						ApplicationModel.tutorial_complete = true;
						AutoFade.LoadLevel("TutorialCutscene",.5f,.5f,Color.black);
					} else {
                        
						ApplicationModel.player_won = didPlayerWin();
						AutoFade.LoadLevel("TutorialCutscene",.5f,.5f,Color.black);
					}
				}

         //if in tutorial, have to do more stuff once popup closed
         if (tutorial_state == 0)
         {
             // States 2, 3, 4, 7, 8 and 9 have no branch here: two and seven are passed as
             // follow-ups to the scripted enemy moves, three and eight are the player's guided
             // turns, and four and nine start from endTurnActions.
             Debug.Log("state 0");
             state_zero();
         }
         else if (tutorial_state == -0.5)
         {
             state_neg_zero_five();
         }
         else if (tutorial_state == 1)
         {
             state_one();
         }
         else if (tutorial_state == 5)
         {
             state_five();
         }
         else if (tutorial_state == 6)
         {
             state_six();
         }
         else if (tutorial_state == 10)
         {
             state_ten();
         }
         else if (tutorial_state == 11)
         {
             state_eleven();
         }
         else if (tutorial_state == 12)
         {
             state_twelve();
         }
         else if (tutorial_state == 13)
         {
             state_thirteen();
         }
         else if (tutorial_state == 14)
         {
             state_fourteen();
         }
		}

	}

    

    /// <summary>
    /// Opens the tutorial by previewing the tile at tiles[3, 3] with the element explanation, then
    /// assigns 0 directly so the next press runs state_zero.
    /// </summary>
    private void state_neg_zero_five()
    {
        GameObject board = GameObject.Find("Board");
        TileGrid board_script = (TileGrid)board.GetComponent("TileGrid");
        GameObject tile_1 = board_script.tiles[3, 3];
       
        showTextWithTile(tile_1, "Some tiles have an associated element. This Djinn is a Fire tile. Elemental tiles have an elemental gem showing their power, and are tinted with the color of the element - lighter for you, darker for your opponent.");

        tutorial_state = 0f;
    }


    private void state_zero() {
        showTextNoTile("Elemental tiles have an effect on each other that normal tiles don’t. They weaken the tiles their element is strong against - but strengthen tiles their element is weak against.\n\n Let me show you. I’ll play an Ice tile, and you can capture it with your Fire tile.");
    }


    private void state_one() {
        ElementalTutorialCardSource card_source = enemy_deck.GetComponent<ElementalTutorialCardSource>();
        Card ice_card = card_source.getIceCard();


        // The enemy's ice card goes to grid position (3, 3), and state_two is passed as the
        // follow-up that hands the player the highlighted turn.
        Move m = new Move(ice_card,new GridPosition(3,3));
        hidePopupAIMove(m, "I'll just place an ice element tile here...", 1.75f, 
			            state_two);


    }

    private void state_two() {
       
        showHighlight();
        hidePopupPlayerTurn("Try capturing my ice tile with your fire tile!");
    }
    
    
    

    /// <summary>
    /// Reached from endTurnActions after state 3. It previews the ice tile at [3, 3] as modified by
    /// the element of the tile at [3, 2], the same index pair the grid requires in state 3.
    /// </summary>
    private void state_four() {
        hideHighlight();
        GameObject board = GameObject.Find("Board");
        TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
        GameObject ice_tile = tile_grid.tiles[3, 3];
        GameObject other_tile = tile_grid.tiles[3, 2];

        string first_tile_text = "See what I mean?\n\nThe Ice tile’s numbers turned green and <b>decreased</b> by the amount of your Fire tile’s +2 elemental bonus! A dash (-) means that side of the tile was reduced below zero.";

       
        showTextWithTileModifiedByElement(ice_tile, first_tile_text, other_tile);

    
    }

    private void state_five() {
        showTextNoTile("Now see what happens when you try to capture my Water tile.");
       
    }

    private void state_six() {
        ElementalTutorialCardSource card_source = enemy_deck.GetComponent<ElementalTutorialCardSource>();
        Card water_card = card_source.getWaterCard();


        // Water goes to (4, 2), and state_seven is passed as the follow-up for the player's second
        // guided turn.
        Move m = new Move(water_card, new GridPosition(4, 2));
        hidePopupAIMove(m, "Here's my water tile!", 1.5f, state_seven);
    }

  


    private void state_seven() {
        moveHighlight.transform.position = new Vector3(-6.77f,5.76f,1f);

        showHighlight();

        hidePopupPlayerTurn("Try capturing my water tile!");
    }

   


    /// <summary>
    /// Reached from endTurnActions after state 8. It previews the water tile at [4, 2] as modified
    /// by the element of the tile at [4, 3], the cell the grid requires in state 8.
    /// </summary>
    private void state_nine() {
        hideHighlight();

        GameObject board = GameObject.Find("Board");
        TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
        GameObject water_tile = tile_grid.tiles[4, 2];
        GameObject other_tile = tile_grid.tiles[4, 3];

        string modified_text = "This time, my Water tile’s numbers turned red and  <b>increased</b> by the amount of your Fire tile’s +2 elemental bonus, because Fire is weak to Water!  ";

        
        showTextWithTileModifiedByElement(water_tile,modified_text,other_tile);
    }

    private void state_ten() {

       

        GameObject board = GameObject.Find("Board");
        TileGrid tile_grid = (TileGrid)board.GetComponent("TileGrid");
        GameObject water_tile = tile_grid.tiles[4, 2];
        GameObject other_tile = tile_grid.tiles[4, 3];

        string modified_text = "If your tile had no elemental modifier, its 5 would have captured the Water Slime's 3. If you're using an elemental tile and see a star(*), beware! That means the side has increased higher than 9!";
        showTextWithTileModifiedByElement(water_tile, modified_text, other_tile);
       
    }

    /// <summary>
    /// Starts the element wheel pulsing; state_thirteen stops it, so the wheel pulses through
    /// states eleven and twelve.
    /// </summary>
    private void state_eleven() {
       showTextNoTile("Each element has one other element that it’s strong against, and one that it’s weak against.\n\n I’ve left you a reminder down on the right of the different matchups so you don’t forget.");

       GameObject element_wheel = GameObject.Find("element_wheel");
       SizePulse pulse = element_wheel.GetComponent<SizePulse>();
       pulse.pulse();
    }
    private void state_twelve() {
       showTextNoTile("See?\n\nFire beats Ice,\n\nIce beats Earth,\n\nEarth beats Lightning,\n\nLightning beats Water,\n\nWater beats Fire.\n\n");
        
    }

    private void state_thirteen() {
        GameObject element_wheel = GameObject.Find("element_wheel");
        SizePulse pulse = element_wheel.GetComponent<SizePulse>();
        pulse.stop_pulsing();
        showTextNoTile("Elemental modifiers come into play any time a tile might be flipped, like during a cascade or when your opponent plays a tile.\n\nAlright, do I get to give you a beating this time, or can you use the elements to defeat me?");
    }


    private void state_fourteen() {
        // A null move and a null follow-up only show the taunt before enableOptions runs; the
        // clickable allows free placement only once the state is above 14.
        hidePopupAIMove(null, "Think you can win?", 1.75f, null);
        enableOptions();
    }

    /// <summary>
    /// In states 3 and 8 the turn is not passed to the enemy and no win check runs. Instead the
    /// state is raised, and after a 1.5 second pause state_four or state_nine explains the capture;
    /// every other state ends the turn normally.
    /// </summary>
    public override void endTurnActions()
    {
        //if this is state3 or state 8, we want to move to another state where the player's turn is basically over
        if (tutorial_state != 3f && tutorial_state != 8f)
        {
            WatchTurns watcher = (WatchTurns)GetComponent("WatchTurns");
            watcher.toggleTurn();
            checkWin();
        }
        else if (tutorial_state == 3f)
        {
            //move to state four.. pose some sort of question
            //sleep for 1.5 seconds before sending to next state
            increaseState();
            StartCoroutine(pause_before_method(state_four, 1.5f)); 
        }
        else if (tutorial_state == 8f)
        {
            //move to state nine...pose another question
            increaseState();
            //sleep for 1.5 seconds before sending to next state
            StartCoroutine(pause_before_method(state_nine, 1.5f));
        }
    }

    /// <summary>
    /// Works like a tile popup but with the element applied: the preview copies tile and then
    /// adjusts it by element_tile's element string and value. element_tile is read before tile is
    /// checked, so it must be non-null even when tile is null. The method ends by raising the
    /// state.
    /// </summary>
    protected void showTextWithTileModifiedByElement(GameObject tile,string text,GameObject element_tile) {
        popUp.transform.position = popUpDefault;
        GameCard element_to_modify_tile = element_tile.GetComponent<GameCard>();
        if (tile)
        {
            MatchTileToTile setter = popup_tile.GetComponent<MatchTileToTile>();
            setter.other_tile = tile;

            setter.matchWithElementalModifier(element_to_modify_tile.card.getElementString(),
                                              element_to_modify_tile.card.getElementValue());
        }

        // Alpha 1 on every sprite in the preview makes it fully visible, whatever alpha it was
        // left at.
        foreach (SpriteRenderer s in popup_tile.transform.GetComponentsInChildren<SpriteRenderer>())
        {
            Color new_color = s.color;
            new_color.a = 1f;
            s.color = new_color;
        }


        // With a tile shown, the text sits at its starting position and wraps at the narrower
        // tile_word_wrap of 3.0.
        popup_text.transform.localPosition = tile_text_pos;

        TextMesh mesh = popup_text.GetComponent<TextMesh>();
        mesh.text = text;

        WordWrap wordwrap = popup_text.GetComponent<WordWrap>();
        wordwrap.rowLimit = tile_word_wrap;
        wordwrap.wrap();
        increaseState();

    }
}
