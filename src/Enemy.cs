using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// An opponent as read from xml/enemies. tactic_strings holds three tactic names, and taunts
/// i*3 to i*3+2 belong to tactic i, so tactic_taunts holds nine lines. farewells_win are said
/// when the enemy won, farewells_lose when it lost.
/// </summary>
[System.Serializable]
public class Enemy {
	[XmlAttribute]
	public int id;
	[XmlAttribute]
	public string name = "";
	[XmlAttribute]
	public string imageName = "";
	[XmlArrayItem("id")]
	public List<int> card_ids = new List<int>();
	/// <summary>
	/// Filled by GameController.loadCardsToEnemy from card_ids; not saved.
	/// </summary>
	[XmlIgnore]
	public Card[] cards;
	[XmlArrayItem("line")]
	public List<string> greetings = new List<string>();
	[XmlArrayItem("line")]
	public List<string> farewells_win = new List<string>();
	[XmlArrayItem("line")]
	public List<string> farewells_lose = new List<string>();
	[XmlArrayItem("tactic")]
	public List<string> tactic_strings = new List<string>();
	[XmlArrayItem("line")]
	public List<string> tactic_taunts = new List<string>();
}
