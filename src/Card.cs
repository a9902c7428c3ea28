using System.Xml.Serialization;

/// <summary>
/// One copy of a base card in a deck, as read from xml/playerCards and xml/enemyCards. Each side
/// is the base side plus its mod, shifted by an element comparison: when the given element beats
/// this card's element the side drops by the value (direction -1), when this card's element beats
/// the given one it rises by the value (direction +1), otherwise it stays (direction 0). Fire beats
/// Ice, Ice beats Earth, Earth beats Lightning, Lightning beats Water, Water beats Fire. Sides are
/// not clamped: below 0 shows a dash and above 9 a star.
/// </summary>
[System.Serializable]
public class Card {
	[XmlAttribute]
	public int baseId;
	[XmlAttribute]
	public int cardId;
	[XmlAttribute]
	public int modTop;
	[XmlAttribute]
	public int modRight;
	[XmlAttribute]
	public int modBottom;
	[XmlAttribute]
	public int modLeft;

	/// <summary>
	/// Attached by baseId before the card is used; the reCalc methods need it.
	/// </summary>
	[XmlIgnore]
	public BaseCard baseCard;
	[XmlIgnore]
	public int top_num;
	[XmlIgnore]
	public int right_num;
	[XmlIgnore]
	public int bottom_num;
	[XmlIgnore]
	public int left_num;
	[XmlIgnore]
	public int top_direction;
	[XmlIgnore]
	public int right_direction;
	[XmlIgnore]
	public int bottom_direction;
	[XmlIgnore]
	public int left_direction;
	/// <summary>
	/// The direction of the latest recalculation: -1, 0 or +1.
	/// </summary>
	[XmlIgnore]
	public int modifier_direction;

	/// <summary>
	/// Recalculates all four sides against element. An empty element or a value of 0 gives the
	/// plain numbers.
	/// </summary>
	public void reCalcSides(string element, int value) {
		this.reCalcTop(element, value);
		this.reCalcRight(element, value);
		this.reCalcBottom(element, value);
		this.reCalcLeft(element, value);
	}

	public void reCalcTop(string element, int value) {
		this.top_direction = this.directionAgainst(element, value);
		this.top_num = this.baseCard.top + this.modTop + this.top_direction * value;
	}

	public void reCalcRight(string element, int value) {
		this.right_direction = this.directionAgainst(element, value);
		this.right_num = this.baseCard.right + this.modRight + this.right_direction * value;
	}

	public void reCalcBottom(string element, int value) {
		this.bottom_direction = this.directionAgainst(element, value);
		this.bottom_num = this.baseCard.bottom + this.modBottom + this.bottom_direction * value;
	}

	public void reCalcLeft(string element, int value) {
		this.left_direction = this.directionAgainst(element, value);
		this.left_num = this.baseCard.left + this.modLeft + this.left_direction * value;
	}

	/// <summary>
	/// The base card's element, or "" when it has none.
	/// </summary>
	public string getElementString() {
		if (this.baseCard == null || this.baseCard.element == null) {
			return string.Empty;
		}
		return this.baseCard.element;
	}

	/// <summary>
	/// The base card's elemental bonus, 0 when there is no base card.
	/// </summary>
	public int getElementValue() {
		if (this.baseCard == null) {
			return 0;
		}
		return this.baseCard.elementValue;
	}

	/// <summary>
	/// -1 when element beats this card's element, +1 when this card's element beats it, else 0.
	/// Also records the result as modifier_direction.
	/// </summary>
	private int directionAgainst(string element, int value) {
		int direction = 0;
		string mine = this.getElementString();
		if (value != 0 && !string.IsNullOrEmpty(element) && mine.Length > 0) {
			if (beats(element, mine)) {
				direction = -1;
			} else if (beats(mine, element)) {
				direction = 1;
			}
		}
		this.modifier_direction = direction;
		return direction;
	}

	/// <summary>
	/// True when attacker is strong against defender.
	/// </summary>
	private static bool beats(string attacker, string defender) {
		switch (attacker) {
			case "fire":
				return defender == "ice";
			case "ice":
				return defender == "earth";
			case "earth":
				return defender == "lightning";
			case "lightning":
				return defender == "water";
			case "water":
				return defender == "fire";
			default:
				return false;
		}
	}
}
