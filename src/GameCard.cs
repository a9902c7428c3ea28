/*
 * Controls how one card object looks: the digit sprites on its four sides, the body tint for its
 * element, shading by owner, the element gem, and its rotation. Every sprite comes from the
 * GameController object found by name, and the values come from the card and baseCard fields,
 * which other scripts set before calling these methods. setSprites draws the plain look and resets
 * side colors to white. toggleColors and updateSpritesForElementalComparison then restyle on top
 * of it, so in the shown callers they run after setSprites. rotateAll flips the card either at
 * once or through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class GameCard : MonoBehaviour {

	public int cardId;
	/// <summary>
	/// Chooses the owner styling in toggleColors: true gives a white-based tint and normal digits,
	/// false gives dark shading and inverse digits.
	/// </summary>
	public bool belongs_to_player;
	public BaseCard baseCard;
	public Card card;
	public bool being_captured;

	// Use this for initialization
	void Start () {
		being_captured = false;
	}

	/// <summary>
	/// Shades the card by owner. For the player the body is white times the element tint, so fire
	/// gives (1,0,0,1). For the enemy every channel is scaled by 0.25, so fire gives (0.25,0,0,1)
	/// and a card with no element gives (0.25,0.25,0.25,1).
	/// </summary>
	public void toggleColors() {
		GameObject gameController = GameObject.Find("GameController");
		GameController script = gameController.GetComponent("GameController") as GameController;

		SpriteRenderer myRenderer = GetComponent<SpriteRenderer>();
		GameObject chibiSprite = transform.FindChild("chibi_sprite").gameObject;
		GameObject topSprite = transform.FindChild("Back").gameObject;

		GameObject Top = transform.FindChild("Top").gameObject;
		GameObject Right = transform.FindChild("Right").gameObject;
		GameObject Left = transform.FindChild("Left").gameObject;
		GameObject Bottom = transform.FindChild("Bottom").gameObject;

		SpriteRenderer backImage = topSprite.GetComponent<SpriteRenderer>();
		SpriteRenderer topRenderer = Top.GetComponent<SpriteRenderer>();
		SpriteRenderer rightRenderer = Right.GetComponent<SpriteRenderer>();
		SpriteRenderer leftRenderer = Left.GetComponent<SpriteRenderer>();
		SpriteRenderer bottomRenderer = Bottom.GetComponent<SpriteRenderer>();

		Color elementColor = elementalTint();

		if (belongs_to_player) {
			// Color.clear is elementalTint's no-element result, and multiplying by it would give
			// (0,0,0,0), a fully transparent body, so it gets its own branch.
			if(elementColor == Color.clear) {
				myRenderer.color = Color.white;
			} else {
				myRenderer.color = Color.white * elementColor;
			}
			
			// In Unity, reading renderer.material gives this renderer its own material instance,
			// so the back color changes on this card only.
			backImage.material.SetColor ("_Color", Color.white);

			topRenderer.sprite = script.getDigit (card.top_num);
			rightRenderer.sprite = script.getDigit (card.right_num);
			leftRenderer.sprite = script.getDigit (card.left_num);
			bottomRenderer.sprite = script.getDigit (card.bottom_num);
		} else {
			if(elementColor == Color.clear) {
				Debug.Log ("enemyhas no element");
				myRenderer.color = new Color(0.25f, 0.25f, 0.25f, 1f);
			} else {
				myRenderer.color = new Color(0.25f, 0.25f, 0.25f, 1f) * elementColor;
			}

			backImage.material.SetColor ("_Color", new Color(0.45f,0.45f,0.45f,1f));
			
			topRenderer.sprite = script.getDigitInverse (card.top_num);
			rightRenderer.sprite = script.getDigitInverse (card.right_num);
			leftRenderer.sprite = script.getDigitInverse (card.left_num);
			bottomRenderer.sprite = script.getDigitInverse (card.bottom_num);
		}
	}

	/// <summary>
	/// Maps the element name to a tint with full alpha. Matching is exact and case-sensitive, and
	/// any other string returns Color.clear, which callers treat as no tint.
	/// </summary>
	public Color elementalTint() {

		string element = card.getElementString ();

		if (element.Equals("fire")) {
			return new Color(1f, 0f, 0f, 1f);
		} else if (element.Equals("ice")) {
			return new Color(0.7372549f, 0.9450980f, 0.9372549f, 1f);
		} else if (element.Equals("earth")) {
			return new Color(0f, 1f, 0f, 1f);
		} else if (element.Equals("water")) {
			// The channels are given as 0-255 values: 51/255 = 0.2 and 204/255 = 0.8.
			return new Color(51.0f / 255.0f, 204.0f / 255.0f, 1f, 1f);
		} else if (element.Equals("lightning")) {
			return new Color(1f, 1f, 0f, 1f);
		} else { 
			return Color.clear;
		}

	}

	/// <summary>
	/// Redraws all four sides with inverse digits and colors them by the modifier sign. When it is
	/// positive, sides with a positive direction turn red; when it is negative, sides with a
	/// negative direction turn green; when it is zero, sides with zero direction turn white. Sides
	/// that fail their test keep their current color, which setSprites last reset to white.
	/// </summary>
	public void updateSpritesForElementalComparison() {

		GameObject gameController = GameObject.Find("GameController");
		GameController script = gameController.GetComponent("GameController") as GameController;
		
		GameCard myGameCard = GetComponent<GameCard> ();

		GameObject Top = gameObject.transform.FindChild("Top").gameObject;
		GameObject Right = gameObject.transform.FindChild("Right").gameObject;
		GameObject Bottom = gameObject.transform.FindChild("Bottom").gameObject;
		GameObject Left = gameObject.transform.FindChild("Left").gameObject;
		SpriteRenderer topRenderer = Top.GetComponent<SpriteRenderer>();
		SpriteRenderer leftRenderer = Left.GetComponent<SpriteRenderer>();
		SpriteRenderer bottomRenderer = Bottom.GetComponent<SpriteRenderer>();
		SpriteRenderer rightRenderer = Right.GetComponent<SpriteRenderer>();

		leftRenderer.sprite = script.getDigitInverse (card.left_num);
		rightRenderer.sprite = script.getDigitInverse (card.right_num);
		topRenderer.sprite = script.getDigitInverse (card.top_num);
		bottomRenderer.sprite = script.getDigitInverse (card.bottom_num);


		if (myGameCard.card.modifier_direction > 0) {
			if(myGameCard.card.top_direction > 0) {
				topRenderer.color = Color.red;
			} 
			if(myGameCard.card.bottom_direction > 0) {
				bottomRenderer.color = Color.red;
			} 
			if(myGameCard.card.left_direction > 0) {
				leftRenderer.color = Color.red;
			} 
			if(myGameCard.card.right_direction > 0) {
				rightRenderer.color = Color.red;
			}
						
		} else if (myGameCard.card.modifier_direction < 0) {
			if(myGameCard.card.top_direction < 0) {
				topRenderer.color = Color.green;
			} 
			if(myGameCard.card.bottom_direction < 0) {
				bottomRenderer.color = Color.green;
			} 
			if(myGameCard.card.left_direction < 0) {
				leftRenderer.color = Color.green;
			} 
			if(myGameCard.card.right_direction < 0) {
				rightRenderer.color = Color.green;
			}
			
		} else {
			if(myGameCard.card.top_direction == 0) {
				topRenderer.color = Color.white;
			} 
			if(myGameCard.card.bottom_direction == 0) {
				bottomRenderer.color = Color.white;
			} 
			if(myGameCard.card.left_direction == 0) {
				leftRenderer.color = Color.white;
			} 
			if(myGameCard.card.right_direction == 0) {
				rightRenderer.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Draws the default look: the image from baseCard.imageName, normal digits, white side colors,
	/// the element tint on the body, and the gem and modifier sprites. It wipes any red or green
	/// left by updateSpritesForElementalComparison.
	/// </summary>
	public void setSprites() {
		GameObject gameController = GameObject.Find("GameController");
		GameController script = gameController.GetComponent("GameController") as GameController;

		GameObject chibiSprite = gameObject.transform.FindChild("chibi_sprite").gameObject;
		SpriteRenderer chibiRenderer = chibiSprite.GetComponent<SpriteRenderer> ();
		chibiRenderer.sprite = script.GetCardSprite (baseCard.imageName);

		GameObject Top = gameObject.transform.FindChild("Top").gameObject;
		SpriteRenderer topRenderer = Top.GetComponent<SpriteRenderer>();
		topRenderer.sprite = script.getDigit (card.top_num);

		GameObject Bottom = gameObject.transform.FindChild("Bottom").gameObject;
		SpriteRenderer bottomRenderer = Bottom.GetComponent<SpriteRenderer>();
		bottomRenderer.sprite = script.getDigit (card.bottom_num);

		GameObject Left = gameObject.transform.FindChild("Left").gameObject;
		SpriteRenderer leftRenderer = Left.GetComponent<SpriteRenderer>();
		leftRenderer.sprite = script.getDigit (card.left_num);

		GameObject Right = gameObject.transform.FindChild("Right").gameObject;
		SpriteRenderer rightRenderer = Right.GetComponent<SpriteRenderer>();
		rightRenderer.sprite = script.getDigit (card.right_num);

		topRenderer.color = Color.white;
		bottomRenderer.color = Color.white;
		rightRenderer.color = Color.white;
		leftRenderer.color = Color.white;

		SpriteRenderer thisRenderer = GetComponent<SpriteRenderer> ();
		Color elementTint = elementalTint ();
		// Setting white first means a card with no element does not keep a tint from an earlier
		// element.
		thisRenderer.color = Color.white;
		if (elementTint != Color.clear) {
			thisRenderer.color = elementTint;
		}

		// Nomenclature: Your elemental gem == your player's element
		//				 The element gem is the Gem, the "modifier" is the element with it's text
		GameObject your_elementalGem = transform.FindChild("ElementGem").gameObject;
		GameObject elementModifier = your_elementalGem.transform.FindChild("modifier").gameObject;
		SpriteRenderer your_elementalGem_renderer = your_elementalGem.GetComponent<SpriteRenderer> ();
		SpriteRenderer elementModifier_renderer = elementModifier.GetComponent<SpriteRenderer> ();
		your_elementalGem_renderer.sprite = script.getElementGem (card.getElementString());
		elementModifier_renderer.sprite = script.getElementModifier (card.getElementValue());

	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A time of exactly 0 turns the card at once; any other time animates the turn. The side
	/// digits and the gem get the same turn on their local rotation at once in both cases. For
	/// (0,0,180) the card and each of those children turn 180 degrees about z, so the children end
	/// a full turn around in world space and stay upright while the body flips.
	/// </summary>
	public void rotateAll(Vector3 rotation_angles, float time_allocated) {

		if (time_allocated == 0) {
			gameObject.transform.rotation *= Quaternion.Euler(rotation_angles);
		} else {
			StartCoroutine(animateRotation(rotation_angles, time_allocated));
		}

		GameObject Top = gameObject.transform.FindChild("Top").gameObject;
		GameObject Bottom = gameObject.transform.FindChild("Bottom").gameObject;
		GameObject Right = gameObject.transform.FindChild("Right").gameObject;
		GameObject Left = gameObject.transform.FindChild("Left").gameObject;
		
		Top.transform.localRotation *= Quaternion.Euler(rotation_angles);
		Bottom.transform.localRotation *= Quaternion.Euler(rotation_angles);
		Left.transform.localRotation *= Quaternion.Euler(rotation_angles);
		Right.transform.localRotation *= Quaternion.Euler(rotation_angles);

		GameObject Gem = gameObject.transform.FindChild("ElementGem").gameObject;
		Gem.transform.localRotation *= Quaternion.Euler(rotation_angles);
	}

	/// <summary>
	/// Splits the turn into 15 equal steps, with a wait of time_allocated/15 after each. For
	/// (0,0,180) over 1.5 s, that is 12 degrees every 0.1 s.
	/// </summary>
	IEnumerator animateRotation(Vector3 rotation_angles, float time_allocated) {
		float i = 0;
		float steps = 15;

		while (i < steps) {
			Quaternion tween = Quaternion.Euler(rotation_angles/steps);
			gameObject.transform.rotation *= tween;
			yield return new WaitForSeconds(time_allocated/steps);
			i++;
		}
	}
}
