/*
 * Turns the text of the base-card XML into a BaseCardCollection with XmlSerializer.
 * GameController.Start passes it the xml/baseCards asset and keeps only the baseCards list, which
 * GetBaseCard then searches by baseId.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Root of xml/baseCards: &lt;BaseCardCollection&gt;&lt;BaseCards&gt;&lt;BaseCard .../&gt;...
/// </summary>
[XmlRoot("BaseCardCollection")]
public class BaseCardCollection {
	[XmlArray("BaseCards")]
	[XmlArrayItem("BaseCard")]
	public List<BaseCard> baseCards = new List<BaseCard>();

	public static BaseCardCollection DeserializeFromString(string xml) {
		XmlSerializer serializer = new XmlSerializer(typeof(BaseCardCollection));
		using (StringReader reader = new StringReader(xml)) {
			return serializer.Deserialize(reader) as BaseCardCollection;
		}
	}
}
