using System.Xml.Serialization;

/// <summary>
/// A card design as read from xml/baseCards. Sides are listed top, right, bottom, left. element
/// is "fire", "ice", "earth", "water", "lightning" or empty, and elementValue is its bonus.
/// </summary>
[System.Serializable]
public class BaseCard {
	[XmlAttribute]
	public int baseId;
	[XmlAttribute]
	public string name = "";
	[XmlAttribute]
	public string imageName = "";
	[XmlAttribute]
	public int top;
	[XmlAttribute]
	public int right;
	[XmlAttribute]
	public int bottom;
	[XmlAttribute]
	public int left;
	[XmlAttribute]
	public string element = "";
	[XmlAttribute]
	public int elementValue;
}
