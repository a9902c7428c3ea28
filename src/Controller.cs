using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the scene controllers: holds the enemies loaded from xml/enemies and finds an enemy or
/// its picture. Subclasses declare their own enemy, name_obj, taunt and updateEnemySprite.
/// </summary>
public class Controller : MonoBehaviour {
	public List<Enemy> enemies;

	/// <summary>
	/// Returns the enemy whose id matches, or null when there is none. -1 is the tutorial guide.
	/// </summary>
	public Enemy getEnemy(int id) {
		foreach (Enemy e in this.enemies) {
			if (e.id == id) {
				return e;
			}
		}
		return null;
	}

	/// <summary>
	/// Any enemy of the list, the guide included. The list must not be empty.
	/// </summary>
	public Enemy getRandomEnemy() {
		// The int Range excludes Count, so the index stays inside the list.
		int index = Random.Range(0, this.enemies.Count);
		return this.enemies[index];
	}

	public Sprite GetEnemySprite(string imageName) {
		return Resources.Load<Sprite>("enemies/" + imageName);
	}
}
