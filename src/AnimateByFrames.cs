using System.Collections;
using UnityEngine;

/// <summary>
/// Loops sprite frames from Resources, showing frame i for timing_information[i] seconds.
/// </summary>
public class AnimateByFrames : MonoBehaviour {

    
    public string image_base_name;
    public float[] timing_information;
    public GameObject image_to_animate;

    private SpriteRenderer animation_renderer;
    private bool animating;
    private int index;
	// Use this for initialization
	void Start () {
	    animating = false;
        index = 0;
        animation_renderer = image_to_animate.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	    //if not animating, start animating
        if (!animating)
        {
            // The animating flag stops a second coroutine from starting while one is still
            // waiting.
            StartCoroutine(cycleAnimation());
        }
	}

    IEnumerator cycleAnimation()
    {
        animating = true;
       
        string sprite_name = image_base_name + "_" + index;
        // Example: base "spin" with three timings loads LoadingAnimation/spin_0, spin_1 and
        // spin_2, then wraps to spin_0.
        Sprite new_frame = Resources.Load<Sprite>("LoadingAnimation/" + sprite_name);
        animation_renderer.sprite = new_frame;
        

        yield return new WaitForSeconds(timing_information[index]);

        index++;

        //if we're at the end, cycle back
        if (index > timing_information.Length - 1)
        {
            index = 0;
        }
        animating = false;
        
    }
}
