/*
 * Parses the enemy XML text into an EnemyCollection with XmlSerializer. GameController.Start
 * stores its enemies list in Controller.enemies, where getEnemy looks up
 * ApplicationModel.enemy_id.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Root of xml/enemies: &lt;EnemyCollection&gt;&lt;Enemies&gt;&lt;Enemy id=".." ...&gt;...
/// </summary>
[XmlRoot("EnemyCollection")]
public class EnemyCollection {
	[XmlArray("Enemies")]
	[XmlArrayItem("Enemy")]
	public List<Enemy> enemies = new List<Enemy>();

	public static EnemyCollection DeserializeFromString(string xml) {
		XmlSerializer serializer = new XmlSerializer(typeof(EnemyCollection));
		using (StringReader reader = new StringReader(xml)) {
			return serializer.Deserialize(reader) as EnemyCollection;
		}
	}
}
