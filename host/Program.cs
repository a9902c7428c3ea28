// The host: does the engine's part for the scripts in src/. It builds the level named on the
// command line (MainMenu by default), runs the frame loop in game time, turns typed commands
// into mouse input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host {
	const string Help = "commands: click | drag H R C | press NAME | wait S | show | quit";
	const float MaxSettleSeconds = 60f;

	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "MainMenu");
		Console.WriteLine(Help);
		for (string line; (line = Console.ReadLine()) != null; ) {
			if (line.Trim() == "quit") break;
			string answer = Execute(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
	}

	/// <summary>Registers the scenes, loads one and runs its first frame, where the Start
	/// methods run.</summary>
	public static void Start(string scene) {
		Engine.Reset();
		Scenes.Register();
		Engine.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>Runs one command; what it started (AI turn, flips, typing) finishes before it
	/// returns. Returns what to print.</summary>
	public static string Execute(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		switch (words[0]) {
			case "click":
				Click(ToScreen(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - 2f, Screen.height - 2f, 0f))));
				return "";
			case "drag":
				int h, r, c;
				if (words.Length != 4 || !int.TryParse(words[1], out h) || !int.TryParse(words[2], out r) || !int.TryParse(words[3], out c)
					|| h < 1 || h > 3 || r < 0 || r > 4 || c < 0 || c > 4) return "usage: drag H R C (H 1-3, R and C 0-4)";
				GameObject tile = HandTiles().FirstOrDefault(t => Nearest(t.transform.position) == h - 1);
				if (tile == null) return "no tile in hand slot " + h;
				Vector3 cell = Scenes.BoardCentre + new Vector3((c - 2) * Scenes.BoardSize / 5f, (r - 2) * Scenes.BoardSize / 5f, 0f);
				Engine.Press(ToScreen(tile.transform.position));
				Engine.Step();
				Engine.Move(ToScreen(cell));
				Engine.Step();
				Engine.Release();
				Settle();
				return "";
			case "press":
				GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
				if (target == null || !OnScreen(target.transform.position)) return "nothing called " + (words.Length > 1 ? words[1] : "") + " on screen";
				Click(ToScreen(target.transform.position));
				return "";
			case "wait":
				float seconds;
				if (words.Length != 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return "usage: wait S";
				Engine.Run(seconds);
				return "";
			case "show":
				return Show();
			default:
				return Help;
		}
	}

	static void Click(Vector3 screen_point) {
		Engine.Press(screen_point);
		Engine.Step();
		Engine.Release();
		Settle();
	}

	/// <summary>Frames until no coroutine waits, no level is pending and no text is typing.</summary>
	static void Settle() {
		float end = Time.time + MaxSettleSeconds;
		do Engine.Step();
		while ((!Engine.Quiet || Object.FindObjectsOfType<OneCharAtTime>().Any(o => !o.finished)) && Time.time < end);
	}

	static Vector3 ToScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	static bool OnScreen(Vector3 world) {
		Vector3 s = ToScreen(world);
		return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
	}

	static int Nearest(Vector3 p) {
		return Enumerable.Range(0, 3).OrderBy(i => Vector3.Distance(p, Scenes.HandSlots[i])).First();
	}

	/// <summary>The player's tiles still in hand: the ones that can still snap to the board.</summary>
	static IEnumerable<GameObject> HandTiles() {
		return Object.FindObjectsOfType<SnapToBoard>().Select(s => s.gameObject)
			.Where(t => Vector3.Distance(t.transform.position, Scenes.HandSlots[Nearest(t.transform.position)]) < 0.5f);
	}

	/// <summary>What the screen shows, as text.</summary>
	public static string Show() {
		StringBuilder screen = new StringBuilder("== " + Engine.SceneName + " ==\n");
		foreach (TextMesh tm in Object.FindObjectsOfType<TextMesh>()) {
			if (tm.text.Length == 0 || !OnScreen(tm.transform.position)) continue;
			screen.Append(tm.name + ": " + tm.text.Replace("\n", "\n    ") + "\n");
		}
		TileGrid grid = Object.FindObjectOfType<TileGrid>();
		if (grid != null && grid.tiles != null) {
			screen.Append("Board (row 4 at the top; P yours, E the enemy's; sides top/right/bottom/left, v lowered, ^ raised):\n");
			for (int r = 4; r >= 0; r--) {
				screen.Append("  " + r + " |");
				for (int c = 0; c < 5; c++) screen.Append(" " + (grid.tiles[r, c] == null ? "." : Describe(grid.tiles[r, c])).PadRight(19) + "|");
				screen.Append("\n");
			}
			screen.Append("    " + string.Concat(Enumerable.Range(0, 5).Select(c => ("   " + c).PadRight(21))) + "\n");
			GameObject highlight = GameObject.Find("MoveHighlight");
			if (highlight != null && highlight.GetComponent<SpriteRenderer>().color.a > 0) {
				Vector3 at = highlight.transform.position - Scenes.BoardCentre;
				screen.Append("Highlighted: row " + Math.Round(at.y / (Scenes.BoardSize / 5f) + 2) + ", column " + Math.Round(at.x / (Scenes.BoardSize / 5f) + 2) + "\n");
			}
			foreach (GameObject tile in HandTiles().OrderBy(t => Nearest(t.transform.position))) {
				screen.Append("Hand " + (Nearest(tile.transform.position) + 1) + ": " + Describe(tile) + "\n");
			}
		}
		foreach (string name in new[] { "PopUp", "OptionsMenu", "EndingPopUp" }) {
			GameObject popup = GameObject.Find(name);
			if (popup == null || !OnScreen(popup.transform.position)) continue;
			Transform tile = popup.transform.FindChild("PopUpTile");
			screen.Append("Popup " + name + (tile != null && tile.GetComponent<SpriteRenderer>().color.a > 0 ? " showing " + Describe(tile.gameObject) : "") + "\n");
		}
		foreach (string name in new[] { "Boss", "BossPreview", "LoadingAnimation" }) {
			GameObject picture = GameObject.Find(name);
			if (picture == null) continue;
			SpriteRenderer sr = picture.GetComponent<SpriteRenderer>();
			screen.Append(name + ": " + (sr.sprite == null ? "none" : sr.sprite.name) + (OnScreen(picture.transform.position) ? "" : " (off screen)") + "\n");
		}
		string[] buttons = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.GetComponent<GameCard>() == null && b.GetComponent<TileGrid>() == null
			&& OnScreen(b.transform.position)).Select(b => b.name).ToArray();
		if (buttons.Length > 0) screen.Append("Buttons: " + string.Join(", ", buttons) + "\n");
		return screen.ToString().TrimEnd('\n');
	}

	/// <summary>A tile as it looks: owner, element and the four side sprites.</summary>
	static string Describe(GameObject tile) {
		GameCard card = tile.GetComponent<GameCard>();
		string element = card.card == null ? "" : card.card.getElementString();
		// The digit children in the order they sit around the tile on screen: a turned tile's
		// "Top" digit sits at the bottom.
		Vector3 centre = tile.transform.position;
		Transform[] digits = new[] { "Top", "Right", "Bottom", "Left" }.Select(side => tile.transform.FindChild(side)).ToArray();
		Func<Transform, float>[] facing = { t => t.position.y - centre.y, t => t.position.x - centre.x, t => centre.y - t.position.y, t => centre.x - t.position.x };
		string sides = string.Join(" ", facing.Select(f => Side(digits.OrderByDescending(f).First().GetComponent<SpriteRenderer>())));
		return (card.belongs_to_player ? "P " : "E ") + (element.Length > 0 ? element + " " : "") + sides;
	}

	static string Side(SpriteRenderer side) {
		if (side.sprite == null) return "?";
		string digit = side.sprite.name.Substring(side.sprite.name.IndexOf('_') + 1).Replace("dash", "-").Replace("star", "*");
		if (side.color == Color.green) return digit + "v";
		if (side.color == Color.red) return digit + "^";
		return digit;
	}
}
