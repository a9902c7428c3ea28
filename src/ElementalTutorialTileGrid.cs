/*
 * Provides a 5 by 5 board for the elemental tutorial that, during the player's guided turns, only
 * accepts a tile at the highlighted cell.
 */
using UnityEngine;
using System.Collections;



public class ElementalTutorialTileGrid : TileGrid
{

    // Use this for initialization
    void Start()
    {
        rows = 5;
        columns = 5;
        captures_remaining = new ArrayList();
        source = GetComponent<AudioSource>();
        gameController = GameObject.Find("GameController");
        game_controller_script = gameController.GetComponent<GameController>();
        turns = (WatchTurns)gameController.GetComponent("WatchTurns");
        tiles = new GameObject[rows, columns];

        calculateTileSize();
    }


    /// <summary>
    /// The tile is parented to the grid first so that its local position maps to a cell. In state 3
    /// only row 3, column 2 is accepted, and in state 8 only row 4, column 3; a rejected tile gets
    /// its old parent back along with a taunt. The elemental controller is found through its
    /// TutorialGameController base type.
    /// </summary>
    public override bool addTile(GameObject t)
    {
        Transform old_parent = t.transform.parent;
        t.transform.parent = this.gameObject.transform;
        int column = localXToIndex(t.transform.localPosition.x);
        int row = localYToIndex(t.transform.localPosition.y);
        GameObject game_controller = GameObject.Find("GameController");
        TutorialGameController tgc = game_controller.GetComponent<TutorialGameController>();
        if ((tgc.tutorial_state == 3 && (row != 3 || column != 2))
            || (tgc.tutorial_state == 8 && (row != 4 || column != 3)))
        {

            tgc.taunt("Please, go where I've highlighted.");
            t.transform.parent = old_parent;
            return false;
        }

        if (tgc.tutorial_state == 3 || tgc.tutorial_state == 8)
        {
            tgc.taunt("Now you're getting it!");
        }


        return addTile(t, row, column, old_parent);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
