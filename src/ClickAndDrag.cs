using UnityEngine;

/// <summary>
/// Drags an object with the mouse when its Clickable allows it.
/// </summary>
[RequireComponent (typeof (BoxCollider2D))]
public class ClickAndDrag : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    private Component[] sprite_renderers;

    //each object's Clickable decides whether it can be clicked, based on the game controller's state
    private bool interactable; //prevents interacting with tiles after a game is over
    private Clickable clickable;

    // Use this for initialization
    void Start()
    {
        // Refreshed on each press, because the object may have moved since Start.
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        sprite_renderers = gameObject.GetComponentsInChildren(typeof(SpriteRenderer));
         // Must find a Clickable on the same object, or OnMouseDown cannot run its check.
         clickable = (Clickable)gameObject.GetComponent("Clickable");
         interactable = false;
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    void OnMouseDown()
    {

       if(!clickable.canClick() ){
           // Cleared on refusal so the drag and release of this press are ignored.
           interactable = false;
           return;
       }
       
       interactable = true;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Keeps the grab point under the cursor instead of snapping the object's centre to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        //to make the card still look like its on top, we set it a few layers high here
        //we just release on the way out
        foreach (SpriteRenderer s in sprite_renderers)
        {
            s.sortingLayerName = "PopUp";
            // Must be undone by the -99 in OnMouseUp. Both run only when the press was allowed, so
            // they stay paired.
            s.sortingOrder = s.sortingOrder + 99;
        }

        Cursor.visible = false;
    }

    void OnMouseDrag()
    {

        if (!interactable)
        {
          
            return;
        }
        // Reuses the press depth so the object stays in its plane.
        Vector3 screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(screenPoint) + offset;
        gameObject.transform.position = cursorPosition;
    }

    void OnMouseUp()
    {
        if (!interactable)
        {
           
            return;
        }

        Cursor.visible = true;

        
        //put sprites back on the right layer
        foreach (SpriteRenderer s in sprite_renderers)
        {
            s.sortingLayerName = "OnBoard";
            s.sortingOrder = s.sortingOrder + -99;
        }
        
    }


}
