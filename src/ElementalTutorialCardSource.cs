/*
 * Builds the elemental tutorial's 15-card deck and hands out single cards of a fixed element for
 * the scripted moves. initCards fills cards and then copies it into remaining_cards. On the enemy
 * side each slot holds a random element, while the player side keeps plain cards.
 */
using UnityEngine;
using System.Collections;

public class ElementalTutorialCardSource: TutorialCardSource {

    
	// Use this for initialization
	void Start () {
        initCards();
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    /// <summary>
    /// Each element getter passes a fixed pair of numbers to the inherited getCard; the
    /// controller's scripted moves use the ice and water ones.
    /// </summary>
    public Card getElectricCard()
    {
        return getCard(14, 999, true);
    }

    public Card getFireCard()
    {
        return getCard(13, 222, true);
    }

    
    public Card getIceCard()
    {
        return getCard(11, 977, true);
    }

    public Card getEarthCard()
    {
        return getCard(12, 111, true);
    }

   
    public Card getWaterCard()
    {
        return getCard(10, 888, true);
    }


    //Cards will have all ids of 999 for identification and to prevent new cards!
    public override void initCards()
    {

        Debug.Log("Initializing tutorial deck");
        int base_id = 0;
        if (forPlayer)
        {
            base_id = 33;
        }
        else
        {
            base_id = 11;
        }
        //generate 15 cards
        for (int i = 0; i < 15; i++)
        {
            cards[i] = new Card();
            cards[i].baseId = base_id;
            if (!forPlayer)
            {
                cards[i] = getRandomElementalCard();
            }
            // Ids follow the slot and the side: the enemy (base 11) gets 1010 to 1024, the player
            // (base 33) gets 1032 to 1046.
            cards[i].cardId = i + 999 + base_id;
        }

        remaining_cards = new ArrayList(cards);
    }

    private Card getRandomElementalCard()
    {
        // The int Range excludes 100, so 0 to 99 splits into five bands of 20 and each element is
        // equally likely; for example 57 falls in 40 to 59 and gives Electric.
        int random_element = Random.Range(0, 100);
        if (random_element < 20)
        {
            return getFireCard();
            
        }
        else if (random_element < 40 && random_element >= 20)
        {
            return getIceCard();
           
        }
        else if (random_element < 60 && random_element >= 40)
        {
           return getElectricCard();
        }
        else if (random_element < 80 && random_element >= 60)
        {
            return getWaterCard();
           
        }
        else
        {
            return getEarthCard();
          
        }
    }
}
