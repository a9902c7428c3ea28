using System.Collections.Generic;
using UnityEngine;
using System.Collections;


//sits under crystal to show possible bosses
public class CycleBossSprites: Controller {
	



    /// <summary>
    /// Shows random enemy sprites one after another: fade out, swap, fade in, then hold.
    /// </summary>
    SpriteRenderer sprite_renderer;
    public float speed;

    bool increasing; //whether or not we are increasing color
    bool animating; //whether or not we are currently animating
    public float min_display_time;
    float start_time;
    bool busy;

	// Use this for initialization
	void Start () {
        sprite_renderer = GetComponent<SpriteRenderer>();
        increasing = false;
        animating = false;
        // Starts busy so Update cannot cycle until the coroutine has waited min_display_time.
        busy = true;


        TextAsset enemy_data = Resources.Load("xml/enemies") as TextAsset;
        EnemyCollection enemy_deserializer = EnemyCollection.DeserializeFromString(enemy_data.text);
        enemies = enemy_deserializer.enemies;

        Debug.Log("Loaded: " + enemies.Count + " enemies from xml");
            
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing runs while ApplicationModel.start_up is set.
        if (!ApplicationModel.start_up)
        {
            //if we're not animating yet, start after a delay
            if (!animating)
            {
                // animating only ensures the delay is started once.
                animating = true;
                start_time = Time.time;
                delayFirstCycle();

            }

            if (!busy)
            {
                cycleSprites();

            }
        }
	}


    private void delayFirstCycle()
    {
        
        StartCoroutine(waitDelaySeconds());

    }

    IEnumerator waitDelaySeconds()
    {
        yield return new WaitForSeconds(min_display_time);
        
        cycleSprites();
    }
    private void cycleSprites()
    {

        busy = true;
        Color current_color = sprite_renderer.color;
        // Counted from the last sprite swap, because start_time is reset there.
        float current_time = Time.time - start_time;
       
        //if we went to fully invisible, switch to a new sprite and increase!
        if (current_color.a <= 0 && !increasing)
        {

            sprite_renderer.sprite = getRandomSprite();
            start_time = Time.time;
            increasing = true;
        }
        else if (increasing && current_color.a < 1)
        {
            // Changes by speed/255 per call, and a call happens each frame. Example: speed 5 takes
            // about 51 frames from 0 to 1.
            current_color.a = current_color.a + (speed / 255f);
            sprite_renderer.color = current_color;
        }
        else if (!increasing && current_color.a > 0)
        {
            current_color.a = current_color.a + (-speed / 255f);
            sprite_renderer.color = current_color;

        }
        else if (increasing && current_color.a >= 1 && current_time > min_display_time)
        {
            increasing = false;

        }
        busy = false;
    }

    public Sprite getRandomSprite()
    {
        Enemy enemy = this.getRandomEnemy();
        return GetEnemySprite(enemy.imageName);
    }
}
