using System;
using UnityEngine;



/// <summary>
/// Moves only along x to final_x_position at speed units per second, keeping y and z.
/// </summary>
public class AnimateSideways : MonoBehaviour {

    //by default, all of these are offscreen
    public float final_x_position;
    public float speed = 1f; //modify this in the editor, so that you can control speed for individual objects
    public bool animating = true;
    private float total_distance_to_travel;
    private float start_time;
    private Vector3 start_position;
    private Vector3 final_position;
    private float direction_to_travel; //should be either -1 or 1 - accounts for figures traveling left
    
	// Use this for initialization
	void Start () {
	    
        start_time = Time.time;
        start_position = gameObject.transform.position;
        final_position = start_position;
        final_position.x = final_x_position;
        // Signed: negative when the target lies to the left.
        total_distance_to_travel = final_x_position - gameObject.transform.position.x;

        //this should either be -1 or 1
        direction_to_travel = total_distance_to_travel / Mathf.Abs(total_distance_to_travel);
	}

    public void animate(){
        start_time = Time.time;
        start_position = gameObject.transform.position;
        final_position = start_position;
        final_position.x = final_x_position;
        total_distance_to_travel = final_x_position - gameObject.transform.position.x;

        //this should either be -1 or 1
        direction_to_travel = total_distance_to_travel / Mathf.Abs(total_distance_to_travel);
        animating = true;
    }
	
	// Update is called once per frame
	void Update () {
	    if(animating){
            float distance_travelled = (Time.time - start_time) * speed;
            // Example moving left 10 units at speed 2: after 2.5 s, 5 / -10 = -0.5, and times -1
            // gives 0.5, the halfway point.
            float percent_travelled = distance_travelled/total_distance_to_travel;
            // Lerp clamps to 1, so the x lands on the target, and the animation ends once the whole
            // distance is covered.
            gameObject.transform.position = Vector3.Lerp(start_position, final_position, percent_travelled*direction_to_travel);

            if(percent_travelled*direction_to_travel >= 1f){
                animating = false;
            }
            
        }
	}
}
