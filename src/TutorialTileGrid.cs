/*
 * Provides a five by five board for the basic tutorial that restricts where tiles may be placed
 * during its guided turns.
 */
using UnityEngine;
using System.Collections;

public class TutorialTileGrid: TileGrid {

	// Use this for initialization
	void Start () {
		rows=5;
		columns=5;
		captures_remaining = new ArrayList();
		source = GetComponent<AudioSource> ();
		gameController = GameObject.Find("GameController");
		game_controller_script = gameController.GetComponent<GameController>();
		turns = (WatchTurns)gameController.GetComponent("WatchTurns");
		tiles = new GameObject[rows,columns];
		
		calculateTileSize();
	}


	/// <summary>
	/// Reparenting first puts the tile in grid space. State 5 accepts only row 3, column 2, and
	/// state 11 only row 4, column 3. Any other drop restores the old parent and returns false
	/// before the base addTile runs.
	/// </summary>
	public override bool addTile(GameObject t) {
		Transform old_parent = t.transform.parent;
		t.transform.parent = this.gameObject.transform;
		int column = localXToIndex(t.transform.localPosition.x);
		int row = localYToIndex(t.transform.localPosition.y);
		GameObject game_controller = GameObject.Find("GameController");
		TutorialGameController tgc = game_controller.GetComponent<TutorialGameController>();
		if ((tgc.tutorial_state == 5 && (row != 3 || column != 2))
		    || (tgc.tutorial_state == 11 && (row != 4 || column != 3))) {
			
			tgc.taunt("Please, go where I've highlighted.");
			t.transform.parent = old_parent;
			return false;
		}

		if (tgc.tutorial_state == 5 || tgc.tutorial_state == 11) {
			tgc.taunt ("Now you're getting it!");
		}


		return addTile(t,row,column,old_parent);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
