using System;
using UnityEngine;



/// <summary>
/// Moves the object in a straight line to final_position at speed units per second.
/// </summary>
public class AnimatePosition : MonoBehaviour {



    //by default, these are off screen
    public float speed = 1f; //modify this in the editor, so that you can control speed for individual objects
    public bool animating = true;
    public Vector3 final_position;
    private float total_distance_to_travel;
    private float start_time;
    private Vector3 start_position;
	// Use this for initialization
	void Start () {
          
        start_time = Time.time;
        start_position = gameObject.transform.position;
        total_distance_to_travel = Vector3.Distance(start_position, final_position);
	}

    public void animate(){
        // Restarts from wherever the object is now, so it can be retriggered mid-move.
        start_time = Time.time;
        start_position = gameObject.transform.position;
        total_distance_to_travel = Vector3.Distance(start_position,final_position);
        animating = true;
    }
    
    // Update is called once per frame
	void Update () {
	    if(animating){
            float distance_travelled = (Time.time - start_time) * speed;
            // Example: 10 units at speed 2 takes 5 s, reaching 0.5 at 2.5 s.
            float percent_travelled = distance_travelled/total_distance_to_travel;
            // Lerp clamps to 1, so the object lands on final_position, and the animation stops once
            // the whole distance is covered.
            gameObject.transform.position = Vector3.Lerp(start_position, final_position, percent_travelled);

            if(percent_travelled >= 1f){
                animating = false;
            }
            
        }
    }
}
