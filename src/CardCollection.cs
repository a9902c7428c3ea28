/*
 * Parses card-copy XML text into a CardCollection with XmlSerializer. GameController.Start runs it
 * for both xml/playerCards and xml/enemyCards, and loadCardsToEnemy then picks enemy cards from
 * the result by cardId.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Root of xml/playerCards and xml/enemyCards: &lt;CardCollection&gt;&lt;Cards&gt;&lt;Card .../&gt;...
/// </summary>
[XmlRoot("CardCollection")]
public class CardCollection {
	[XmlArray("Cards")]
	[XmlArrayItem("Card")]
	public List<Card> cards = new List<Card>();

	public static CardCollection DeserializeFromString(string xml) {
		XmlSerializer serializer = new XmlSerializer(typeof(CardCollection));
		using (StringReader reader = new StringReader(xml)) {
			return serializer.Deserialize(reader) as CardCollection;
		}
	}
}
