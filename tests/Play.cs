using System.Linq;
using UnityEngine;
using Xunit;

// One engine and one ApplicationModel for the whole program: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the README's start command does and plays typed commands.</summary>
public static class Play {
	public static void Start(string scene, int seed = 1, System.Action setup = null) {
		ApplicationModel.enemy_id = 0;
		ApplicationModel.player_won = true;
		ApplicationModel.tutorial_complete = false;
		ApplicationModel.demo_complete = false;
		ApplicationModel.level_to_load = null;
		UnityEngine.Random.InitState(seed);
		if (setup != null) setup();
		Host.Start(scene);
	}

	public static string Do(params string[] commands) {
		string answer = "";
		foreach (string command in commands) answer = Host.Execute(command);
		return answer;
	}

	public static string Screen() { return Host.Show(); }
	public static string Scene() { return Engine.SceneName; }
	public static TileGrid Grid() { return UnityEngine.Object.FindObjectOfType<TileGrid>(); }
	public static GameCard Cell(int row, int column) { return Grid().tiles[row, column].GetComponent<GameCard>(); }
	public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Find<TextMesh>(name).text; }

	/// <summary>Fills the board the way a player would: each turn, the first hand tile to the empty
	/// cell with the most enemy tiles beside it on the left or right, else the first empty cell.</summary>
	public static void PlayToTheEnd() {
		for (int turn = 0; turn < 30 && Grid().getEmptyCells().Count > 0; turn++) {
			GridPosition cell = Grid().getEmptyCells().OrderByDescending(p => Enemy(p.first_index, p.second_index - 1) + Enemy(p.first_index, p.second_index + 1)).First();
			Do("drag 1 " + cell.first_index + " " + cell.second_index);
		}
	}

	static int Enemy(int row, int column) {
		if (column < 0 || column > 4 || Grid().tiles[row, column] == null) return 0;
		return Cell(row, column).belongs_to_player ? 0 : 1;
	}
}
