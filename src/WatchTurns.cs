using UnityEngine;

public class WatchTurns : MonoBehaviour {
	public bool playerTurn;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Handing the turn to the enemy makes the AI move at once, unless no empty cell is left.
	/// </summary>
	public void toggleTurn() {
		this.playerTurn = !this.playerTurn;
		if(!playerTurn) {
			GameObject enemyAI = GameObject.Find("EnemyAI");
			PlayCard pc = enemyAI.GetComponent<PlayCard>();
			TileGrid tg = GameObject.Find("Board").GetComponent<TileGrid>();
			if(tg.getEmptyCells().Count != 0) {
				pc.takeTurn();
			} 
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
