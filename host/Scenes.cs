// The host's scenes: what the Unity editor's scene files would hold. Each builder creates a
// level's objects with their names, tags and inspector values, in the order their Start methods
// need (the controller first, then the board, each card source before its hand, the hand, and the
// popup tile last). No game rule is here: every rule runs in src/.
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Centre of the 5 by 5 board. Host turns row r and column c into BoardCentre +
	/// ((c-2)*BoardSize/5, (r-2)*BoardSize/5), so with cells of 2.5, row 4, column 0 lands at
	/// (-14.27, 5.76). GameController.displayEndingPopup writes the same x and y as literals, so
	/// moving the board means changing both.
	/// </summary>
	public static readonly Vector3 BoardCentre = new Vector3(-9.27f, 0.76f, 0f);
	public const float BoardSize = 12.5f;
	/// <summary>
	/// The slots are 3 apart. Host.Nearest picks a tile's slot by distance, and HandTiles counts a
	/// tile as in hand only within 0.5 of its slot, so a tile dragged onto the board drops out of
	/// the hand.
	/// </summary>
	public static readonly Vector3[] HandSlots = { new Vector3(-19f, 4.5f, -1f), new Vector3(-19f, 1.5f, -1f), new Vector3(-19f, -1.5f, -1f) };
	/// <summary>
	/// The camera sits at (-5, 0) with orthographic size 10, so y 40 lies outside the view and
	/// PopUpOnScreen is the view's centre. Host.OnScreen therefore hides parked popups and their
	/// buttons from show and press.
	/// </summary>
	static readonly Vector3 OffScreen = new Vector3(-5f, 40f, -5f);
	static readonly Vector3 PopUpOnScreen = new Vector3(-5f, 0f, -5f);

	/// <summary>
	/// Each name maps to a builder that the engine runs on LoadLevel, so these names must match the
	/// strings src loads, such as "EndCutscene" in GameController.Update. The four match scenes
	/// differ only in controller type and the test flag.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("GameView", () => Match(typeof(GameController), false));
		Engine.RegisterScene("TestGameView", () => Match(typeof(GameController), true));
		Engine.RegisterScene("TutorialGameView", () => Match(typeof(TutorialGameController), false));
		Engine.RegisterScene("ElementalTutorialGameView", () => Match(typeof(ElementalTutorialGameController), false));
		Engine.RegisterScene("TutorialCutscene", TutorialCutscene);
		Engine.RegisterScene("EndCutscene", EndCutscene);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("LoadingScene", LoadingScene);
		Engine.RegisterScene("Credits", Credits);
	}

	/// <summary>
	/// The parent is set before the position, so position is a world point and not an offset.
	/// Callers with a parent add the parent's own position themselves.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// A row_limit of 0 adds no WordWrap. GameController.taunt calls wrap on TauntText's WordWrap,
	/// so TauntText has to be built with a limit.
	/// </summary>
	static TextMesh Text(string name, Vector3 position, string text, float row_limit = 0f, Transform parent = null) {
		TextMesh tm = Obj(name, position, parent).AddComponent<TextMesh>();
		tm.text = text;
		if (row_limit > 0f) tm.gameObject.AddComponent<WordWrap>().rowLimit = row_limit;
		return tm;
	}

	/// <summary>
	/// Host.Show lists each on-screen BoxCollider2D by object name under Buttons. Card tiles and
	/// the board are left out through their GameCard and TileGrid.
	/// </summary>
	static T Button<T>(string name, Vector3 position, Transform parent = null) where T : Component {
		GameObject go = Obj(name, position, parent);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, 2f, 0.8f);
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The tag makes this Camera.main, which Host uses for every world-to-screen mapping, so each
	/// builder calls this first. Size 10 shows 20 units of height around y 0.
	/// </summary>
	static void MainCamera() {
		GameObject go = Obj("Main Camera", new Vector3(-5f, 0f, -10f));
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 10f;
		go.AddComponent<ForceAspectRatio>();
	}

	static AudioSource Sound(GameObject go) {
		AudioSource source = go.AddComponent<AudioSource>();
		go.AddComponent<FXVolumeListener>();
		return source;
	}

	/// <summary>A card tile: body, the four side digits, back, picture and element gem with its
	/// modifier. A player tile can be dragged through the given Clickable.</summary>
	static GameObject CardTile(string name, Vector3 position, Type clickable, Transform parent = null) {
		GameObject tile = Obj(name, position, parent);
		tile.AddComponent<SpriteRenderer>().sprite = new Sprite("tile", 2.5f, 2.5f);
		tile.AddComponent<BoxCollider2D>().size = new Vector2(2.4f, 2.4f);
		tile.AddComponent<GameCard>();
		// Each digit child sits 0.9 out in its own direction. Host.Describe reads a tile's sides
		// by which digit lies furthest up, right, down and left, so these offsets must stay
		// distinct.
		string[] parts = { "Top", "Right", "Bottom", "Left", "Back", "chibi_sprite", "ElementGem" };
		Vector3[] offsets = { new Vector3(0f, 0.9f), new Vector3(0.9f, 0f), new Vector3(0f, -0.9f), new Vector3(-0.9f, 0f), Vector3.zero, Vector3.zero, new Vector3(0.8f, 0.8f) };
		for (int i = 0; i < parts.Length; i++) {
			Obj(parts[i], position + offsets[i], tile.transform).AddComponent<SpriteRenderer>();
		}
		// The loop has to create ElementGem before FindChild can attach the modifier under it.
		Obj("modifier", position + offsets[6], tile.transform.FindChild("ElementGem")).AddComponent<SpriteRenderer>();
		// Only tiles with a clickable get SnapToBoard, and Host.HandTiles finds hand tiles through
		// it. Enemy tiles and the tutorial PopUpTile therefore never count as in hand.
		if (clickable != null) {
			tile.AddComponent<ClickAndDrag>();
			tile.AddComponent<SnapToBoard>();
			tile.AddComponent<SavedTransformData>();
			tile.AddComponent(clickable);
		}
		return tile;
	}

	static GameObject Prefab(GameObject go) {
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>An options popup off screen with its resume button, and the button that calls
	/// it.</summary>
	static GameObject OptionsMenu(string button_name, Vector3 button_position) {
		GameObject menu = Obj("OptionsMenu", OffScreen);
		menu.AddComponent<SpriteRenderer>().sprite = new Sprite("options", 8f, 8f);
		// Because it is placed by world point, the resume button sits 2 above the menu and 0.5
		// nearer the camera, and as a child it moves with the menu.
		DismissPopUp resume = Button<DismissPopUp>("ResumeButton", OffScreen + new Vector3(0f, 2f, -0.5f), menu.transform);
		resume.popUp = menu;
		resume.popUpDefault = OffScreen;
		CallPopUp call = Button<CallPopUp>(button_name, button_position);
		call.popUp = menu;
		call.popUpTo = PopUpOnScreen;
		return menu;
	}

	/// <summary>The quick match, the test scene (InitTestBehavior on EnemyAI) and both tutorials,
	/// which swap in their own controller, board, card sources and clickable.</summary>
	static void Match(Type controller_type, bool test_scene) {
		// Any controller other than GameController counts as a tutorial. The casts below need
		// controller_type to derive from GameController and, for tutorials, from
		// TutorialGameController.
		bool tutorial = controller_type != typeof(GameController);
		bool elemental = controller_type == typeof(ElementalTutorialGameController);
		Type grid_type = elemental ? typeof(ElementalTutorialTileGrid) : tutorial ? typeof(TutorialTileGrid) : typeof(TileGrid);
		Type source_type = elemental ? typeof(ElementalTutorialCardSource) : typeof(TutorialCardSource);
		Type clickable = elemental ? typeof(ElementalTutorialTileClickable) : tutorial ? typeof(TutorialTileClickable) : typeof(PlayerTileClickable);

		MainCamera();
		GameObject controller_object = Obj("GameController", new Vector3(0f, 0f, 0f));
		GameController controller = (GameController)controller_object.AddComponent(controller_type);
		// The match opens with playerTurn true, and GameController.endTurnActions toggles it after
		// every move.
		controller_object.AddComponent<WatchTurns>().playerTurn = true;
		Sound(controller_object);

		GameObject board = Obj("Board", BoardCentre);
		board.AddComponent<SpriteRenderer>().sprite = new Sprite("board", BoardSize, BoardSize);
		board.AddComponent<BoxCollider2D>();
		Sound(board);
		// GameController finds this grid through the name Board and GetComponent<TileGrid>, so
		// grid_type must derive from TileGrid.
		TileGrid grid = (TileGrid)board.AddComponent(grid_type);
		grid.success = new AudioClip("success");
		grid.failure = new AudioClip("failure");
		grid.capture = new AudioClip("capture");

		GameObject player_prefab = Prefab(CardTile("PlayerTile", Vector3.zero, clickable));
		GameObject enemy_prefab = Prefab(CardTile("EnemyTile", Vector3.zero, null));
		GameObject deck = Obj("Deck", new Vector3(-19f, -5f, 0f));
		GameObject enemy_deck = Obj("EnemyDeck", new Vector3(6f, -5f, 0f));
		// Both tutorial source types are cast to TutorialCardSource, one for each side, told apart
		// by forPlayer.
		if (tutorial) {
			((TutorialCardSource)deck.AddComponent(source_type)).forPlayer = true;
			((TutorialCardSource)enemy_deck.AddComponent(source_type)).forPlayer = false;
		} else {
			deck.AddComponent<PlayerCardSource>();
			enemy_deck.AddComponent<EnemyCardSource>();
		}
		deck.AddComponent<DrawCard>().card = player_prefab;
		enemy_deck.AddComponent<EnemyHand>();
		GameObject enemy_ai = Obj("EnemyAI", Vector3.zero);
		enemy_ai.AddComponent<PlayCard>().prefab_card = enemy_prefab;
		if (test_scene) enemy_ai.AddComponent<InitTestBehavior>();

		GameObject[] hand = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Each hand tile starts on its own slot and is tagged Tile1 to Tile3. The drag command
			// still picks tiles by position through Host.Nearest, not by tag.
			hand[i] = CardTile("Tile" + (i + 1), HandSlots[i], clickable);
			hand[i].tag = "Tile" + (i + 1);
			if (tutorial) hand[i].AddComponent<SizePulse>();
		}

		Text("TauntText", new Vector3(4f, 6f, 0f), "", 7f);
		controller.name_obj = Text("EnemyName", new Vector3(4f, 8.5f, 0f), "").gameObject;
		Obj("Boss", new Vector3(8f, 2f, 0f)).AddComponent<SpriteRenderer>();

		// In tutorials the menu button sits at y -40, below the view, so Host's press command
		// reports it as not on screen.
		GameObject menu = OptionsMenu("MenuButton", tutorial ? new Vector3(1.2f, -40f, 1f) : new Vector3(1.2f, -4.64f, 1f));
		Button<GoToMainMenu>("MainMenuButton", OffScreen + new Vector3(0f, 0f, -0.5f), menu.transform);

		GameObject final_score = Obj("FinalScore", OffScreen);
		AnimateFinalScore scoring = final_score.AddComponent<AnimateFinalScore>();
		Sound(final_score);
		scoring.player_point = new AudioClip("player_point");
		scoring.monster_point = new AudioClip("monster_point");
		scoring.player_object = Text("PlayerScore", OffScreen + new Vector3(-2f, 0f, 0f), "0", 0f, final_score.transform).gameObject;
		scoring.monster_object = Text("MonsterScore", OffScreen + new Vector3(2f, 0f, 0f), "0", 0f, final_score.transform).gameObject;
		// EndingPopUp starts empty and parked. GameController.displayEndingPopup fills it and
		// moves it over the board, and only then does Show list it.
		Text("EndingPopUp", OffScreen, "");

		if (!tutorial) return;
		TutorialGameController tutorial_controller = (TutorialGameController)controller;
		// On release, UIButton calls the controller's restart. The button sits in the options
		// menu, 2 below its centre.
		Button<UIButton>("RestartButton", OffScreen + new Vector3(0f, -2f, -0.5f), menu.transform).onClick = tutorial_controller.restart;
		Vector3 popup_position = new Vector3(6f, 0f, -3f);
		// The popup is built 40 above its shown place, at (6, 40, -3). That point becomes
		// popUpGone, while popUpDefault is (6, 0, -3).
		GameObject popup = Obj("PopUp", popup_position + new Vector3(0f, 40f, 0f));
		popup.AddComponent<SpriteRenderer>().sprite = new Sprite("popup", 12f, 12f);
		Text("PopUpText", popup.transform.position + new Vector3(-1.5f, 4.5f, 0f), "", 3f, popup.transform);
		CardTile("PopUpTile", popup.transform.position + new Vector3(-4f, 0f, 0f), null, popup.transform)
			.AddComponent<MatchTileToTile>().other_tile = hand[0];
		tutorial_controller.popUp = popup;
		tutorial_controller.popUpDefault = popup_position;
		tutorial_controller.popUpGone = popup.transform.position;
		tutorial_controller.enemy_deck = enemy_deck;
		// This is one cell above the board centre: Host.Show turns the 2.5 offset into row 2.5/2.5
		// + 2 = 3, column 2. Alpha 0 keeps it hidden, and Show reports it only once alpha rises
		// above 0.
		GameObject highlight = Obj("MoveHighlight", BoardCentre + new Vector3(0f, 2.5f, 0.5f));
		SpriteRenderer highlight_renderer = highlight.AddComponent<SpriteRenderer>();
		highlight_renderer.sprite = new Sprite("highlight", 2.5f, 2.5f);
		highlight_renderer.color = new Color(1f, 1f, 0f, 0f);
		tutorial_controller.moveHighlight = highlight;
		if (elemental) {
			GameObject wheel = Obj("element_wheel", new Vector3(9f, -7f, 0f));
			wheel.AddComponent<SpriteRenderer>().sprite = new Sprite("element_wheel", 3f, 3f);
			wheel.AddComponent<SizePulse>();
		}
	}

	static void TutorialCutscene() {
		MainCamera();
		Obj("TutorialCutsceneController", Vector3.zero).AddComponent<TutorialCutsceneController>();
		// Host.Settle keeps stepping while any OneCharAtTime is unfinished, so a command here
		// returns only after the text is fully typed.
		Text("TutorialText", new Vector3(-12f, 3f, 0f), "", 8f).gameObject.AddComponent<OneCharAtTime>();
	}

	static void EndCutscene() {
		MainCamera();
		GameObject controller_object = Obj("EndCutsceneController", Vector3.zero);
		EndCutsceneController controller = controller_object.AddComponent<EndCutsceneController>();
		TextMesh enemy_name = Text("EnemyName", new Vector3(-12f, 8f, 0f), "");
		Text("EnemyNameShadow", new Vector3(-11.9f, 7.9f, 0.1f), "", 0f, enemy_name.transform);
		controller.name_obj = enemy_name.gameObject;
		GameObject boss = Obj("Boss", new Vector3(25f, 0f, 0f));
		boss.AddComponent<SpriteRenderer>();
		boss.AddComponent<AnimateSideways>().final_x_position = 5f;
		boss.GetComponent<AnimateSideways>().speed = 20f;
		TextMesh taunt = Text("TauntText", new Vector3(-35f, 4f, 0f), "", 12f);
		taunt.gameObject.AddComponent<OneCharAtTime>();
		AnimateSideways slide = taunt.gameObject.AddComponent<AnimateSideways>();
		slide.final_x_position = -15f;
		slide.speed = 20f;
	}

	static void MainMenu() {
		MainCamera();
		// At y 20 the title lies above the view, whose top is y 10, so Show skips it until
		// AnimatePosition brings it toward y 7.
		AnimatePosition title = Text("Title", new Vector3(-12f, 20f, 0f), "Main Menu").gameObject.AddComponent<AnimatePosition>();
		title.final_position = new Vector3(-12f, 7f, 0f);
		title.speed = 10f;
		GameObject crystal = Obj("Crystal", new Vector3(3f, 0f, 0f));
		GameObject preview = Obj("BossPreview", new Vector3(3f, 0f, 0f), crystal.transform);
		preview.AddComponent<SpriteRenderer>();
		CycleBossSprites cycle = preview.AddComponent<CycleBossSprites>();
		cycle.speed = 25f;
		cycle.min_display_time = 1f;
		Button<GoToCredits>("CreditsButton", new Vector3(-15f, -2f, 0f));
		Button<GoToWebsite>("WebsiteButton", new Vector3(-15f, -4f, 0f)).website = "https://www.valrerel.example";
		OptionsMenu("OptionsButton", new Vector3(-15f, -6f, 0f));
		Sound(Obj("Sound", Vector3.zero));
	}

	static void LoadingScene() {
		MainCamera();
		GameObject loading = Obj("LoadingAnimation", new Vector3(-5f, 0f, 0f));
		loading.AddComponent<SpriteRenderer>();
		AnimateByFrames frames = loading.AddComponent<AnimateByFrames>();
		frames.image_base_name = "loading";
		frames.timing_information = new[] { 0.1f, 0.1f, 0.1f, 0.1f };
		frames.image_to_animate = loading;
		Obj("Loader", Vector3.zero).AddComponent<LoadLevelFromModel>();
	}

	static void Credits() {
		MainCamera();
		Text("CreditsText", new Vector3(-12f, 5f, 0f), "Credits\n\nMade by the game's small team.\nThanks for playing!");
		Button<GoToMainMenu>("BackButton", new Vector3(-15f, -6f, 0f));
	}
}

/// <summary>The part of a UI button that calls its OnClick target on release, as the inspector
/// wires it.</summary>
public class UIButton : MonoBehaviour {
	/// <summary>
	/// Match sets this for the tutorial RestartButton. Unity calls OnMouseUp on release over the
	/// BoxCollider2D that Button adds.
	/// </summary>
	public Action onClick;
	void OnMouseUp() { onClick(); }
}
