/*
 * Lets the player pick up a tile only in states 3 and 8 or above 14, and then only on the player's
 * turn while the popup is not open.
 */
using UnityEngine;

public class ElementalTutorialTileClickable : Clickable
{

    ElementalTutorialGameController gameController;
    WatchTurns turns;

    // Use this for initialization
    void Start()
    {
        gameController = GameObject.Find("GameController").GetComponent<ElementalTutorialGameController>();
        turns = (WatchTurns)GameObject.Find("GameController").GetComponent("WatchTurns");

    }

    public override bool canClick()
    {
        float state = gameController.tutorial_state;
        if (state > 14 || state == 3 || state == 8)
        {
            CallPopUp call_pop_up = FindObjectOfType<CallPopUp>();
            // Exact Vector3 equality with popUpTo counts the popup as open; any other position
            // counts as closed.
            bool is_open = call_pop_up.popUp.transform.position.Equals(call_pop_up.popUpTo);
            if (is_open)
            {
                return false;
            }
            return turns.playerTurn;
        }

        return false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
