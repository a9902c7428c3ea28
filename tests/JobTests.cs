/*
 * Each test starts a scene through Play.Start, which resets ApplicationModel's flags and seeds
 * Random before the host builds the scene. The test then drives the scene with typed host commands
 * (click, wait, drag, press) and checks the board, the shown text, the scene name and
 * ApplicationModel. GuidedTutorial is shared by two tests and leaves the basic tutorial at free
 * play. Several tests end by asserting that Engine.Errors is empty. The tests must run one at a
 * time, because the engine and ApplicationModel are shared statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played through the host's scenes with typed commands.</summary>
public class JobTests {
	[Fact]
	public void QuickMatchIsPlayedToItsResultAndAClickOpensTheEndCutscene() {
		Play.Start("GameView");
		// PlayToTheEnd stops when no cell is empty or after 30 turns, so the next assert checks
		// that the match filled the board within that bound.
		Play.PlayToTheEnd();
		Assert.Empty(Play.Grid().getEmptyCells());
		// The expected result text and the later taunt are both picked from isPlayerWinning, so
		// the test holds for whatever the seeded match produces.
		bool won = Play.Grid().isPlayerWinning();
		Assert.Contains(won ? "You won!" : "You lost!", Play.Screen());
		Play.Do("click");
		Assert.Equal("EndCutscene", Play.Scene());
		Assert.Equal(won, ApplicationModel.player_won);
		// Play.Start left player_won true and demo_complete false, so on a loss both equalities
		// need the end of the match to have written the flags.
		Assert.Equal(won, ApplicationModel.demo_complete);
		Play.Do("click");
		Assert.Equal(won ? "Next time the bog will be deeper." : "Mossgrin keeps the shiny ones.", Play.Text("TauntText"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The basic tutorial's guided part, from the first click to free play.</summary>
	static void GuidedTutorial() {
		Play.Start("TutorialGameView");
		Transform hand = GameObject.FindGameObjectWithTag("Tile1").transform;
		// The click and the 0.3 second wait leave the Tile1 hand tile scaled above 1, and the next
		// click returns it to scale one.
		Play.Do("click", "wait 0.3");
		Assert.True(hand.localScale.x > 1.01f);
		Play.Do("click");
		Assert.Equal(Vector3.one, hand.localScale);
		Assert.False(Play.Cell(3, 3).belongs_to_player);
		// The drop on (2, 2) is not the highlighted cell. It is refused: the taunt asks again, the
		// cell stays empty and the tile returns with no parent.
		Play.Do("click", "click", "click", "drag 1 2 2");
		Assert.Equal("Please, go where I've highlighted.", Play.Text("TauntText"));
		Assert.Null(Play.Grid().tiles[2, 2]);
		Assert.Null(hand.parent);
		// "drag 1 3 2" drops hand slot 1 on row 3, column 2, and the tile at (3, 3) is then the
		// player's.
		Play.Do("drag 1 3 2");
		Assert.True(Play.Cell(3, 3).belongs_to_player);
		Play.Do("click", "click");
		// After these clicks both tiles are the enemy's again, and the next drop at (4, 3) retakes
		// them together with (4, 2).
		Assert.False(Play.Cell(3, 2).belongs_to_player);
		Assert.False(Play.Cell(3, 3).belongs_to_player);
		Play.Do("click", "drag 1 4 3");
		Assert.All(new[] { Play.Cell(4, 2), Play.Cell(3, 2), Play.Cell(3, 3) }, c => Assert.True(c.belongs_to_player));
		Play.Do("click");
		Assert.Equal(5, 25 - Play.Grid().getEmptyCells().Count);
	}

	[Fact]
	public void BasicTutorialGuidesACaptureAndTwoCascadesAndAWinOpensTheElementalTutorial() {
		GuidedTutorial();
		Play.PlayToTheEnd();
		Assert.True(Play.Grid().isPlayerWinning());
		Play.Do("click");
		Assert.Equal("ElementalTutorialGameView", Play.Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialRestartButtonGoesThroughTheLoadingSceneToTheCutscene() {
		GuidedTutorial();
		// Restart records TutorialCutscene as the level to load, and that cutscene is the scene
		// reached.
		Play.Do("press MenuButton", "press RestartButton");
		Assert.Equal("TutorialCutscene", ApplicationModel.level_to_load);
		Assert.Equal("TutorialCutscene", Play.Scene());
	}

	[Fact]
	public void ElementalTutorialShowsTheDashAndTheStarAndAWinCompletesTheTutorial() {
		Play.Start("ElementalTutorialGameView");
		Play.Do("click", "click", "click", "drag 1 2 2");
		Assert.Null(GameObject.FindGameObjectWithTag("Tile1").transform.parent);
		Play.Do("drag 1 3 2");
		Assert.True(Play.Cell(3, 3).belongs_to_player);
		// The whole popup line is compared, so any change to the Host.Show format breaks this
		// check.
		Assert.Contains("Popup PopUp showing E ice -v 2v 4v 3v", Play.Screen());
		Play.Do("click", "click", "drag 1 4 3");
		Assert.True(Play.Cell(3, 2).belongs_to_player);
		Assert.False(Play.Cell(4, 2).belongs_to_player);
		Assert.Contains("Popup PopUp showing E water 7^ 5^ 6^ *^", Play.Screen());
		Play.Do("click", "click", "click", "click", "click");
		Play.PlayToTheEnd();
		Assert.True(Play.Grid().isPlayerWinning());
		Play.Do("click");
		Assert.True(ApplicationModel.tutorial_complete);
		Assert.Equal("TutorialCutscene", Play.Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialCutsceneTypesItsThreeMessagesThenOpensTheTutorial() {
		Play.Start("TutorialCutscene");
		Assert.Equal("W", Play.Text("TutorialText"));
		Play.Do("click");
		Assert.StartsWith("Welcome", Play.Text("TutorialText"));
		Assert.EndsWith("your guide.", Play.Text("TutorialText"));
		Play.Do("click");
		Assert.EndsWith("footing.", Play.Text("TutorialText"));
		Play.Do("click");
		Assert.EndsWith("how it works!", Play.Text("TutorialText"));
		Play.Do("click");
		Assert.Equal("TutorialGameView", Play.Scene());

		// The setup action runs after Play.Start's resets and before the scene is built, so the
		// cutscene starts with this flag already set.
		Play.Start("TutorialCutscene", 1, () => ApplicationModel.tutorial_complete = true);
		Play.Do("click", "click");
		Assert.Equal("MainMenu", Play.Scene());

		Play.Start("TutorialCutscene", 1, () => ApplicationModel.demo_complete = true);
		Play.Do("click");
		Assert.StartsWith("Congratulations, you have beaten the free demo", Play.Text("TutorialText"));
		Play.Do("click");
		Assert.Equal("MainMenu", Play.Scene());
		// The demo cutscene clears demo_complete on its way back to the menu.
		Assert.False(ApplicationModel.demo_complete);
	}

	[Theory]
	[InlineData(false, "Back to the swamp with your tiles, little one.", "Mossgrin keeps the shiny ones.", "MainMenu")]
	[InlineData(true, "You squashed Mossgrin. Fine. Go.", "Next time the bog will be deeper.", "TutorialCutscene")]
	public void EndCutsceneSaysTheFarewellsForTheResultThenMovesOn(bool player_won, string first, string second, string next) {
		// player_won is set before the scene is built, and it chooses which pair of farewells and
		// which next scene the theory row expects.
		Play.Start("EndCutscene", 1, () => ApplicationModel.player_won = player_won);
		Play.Do("click");
		Assert.Equal(first, Play.Text("TauntText"));
		Assert.Equal("Mossgrin", Play.Text("EnemyName"));
		Play.Do("click");
		Assert.Equal(second, Play.Text("TauntText"));
		Play.Do("click");
		Assert.Equal(next, Play.Scene());
	}

	[Fact]
	public void MainMenuCyclesBossesAndItsButtonsWork() {
		Play.Start("MainMenu");
		SpriteRenderer preview = Play.Find<SpriteRenderer>("BossPreview");
		// Select is lazy, so the 60 half-second waits run only when the next line enumerates seen,
		// giving Distinct 30 seconds of previews.
		var seen = Enumerable.Range(0, 60).Select(i => { Play.Do("wait 0.5"); return preview.sprite == null ? null : preview.sprite.name; });
		Assert.True(seen.Where(s => s != null).Distinct().Count() >= 2);
		Play.Do("press CreditsButton");
		Assert.Equal("Credits", Play.Scene());
		Play.Do("press BackButton");
		Assert.Equal("MainMenu", Play.Scene());
		string opened = null;
		// Engine.UrlOpened is replaced with a recorder, so the URL that the website button passes
		// on is captured here.
		Engine.UrlOpened = url => opened = url;
		Play.Do("press WebsiteButton");
		Assert.Equal("https://www.valrerel.example", opened);
		Play.Do("press OptionsButton");
		Assert.Contains("Popup OptionsMenu", Play.Screen());
		Play.Do("press ResumeButton");
		Assert.DoesNotContain("Popup OptionsMenu", Play.Screen());
	}

	[Fact]
	public void TestSceneStartsWithFiveEnemyTiles() {
		Play.Start("TestGameView");
		Assert.Equal(5, 25 - Play.Grid().getEmptyCells().Count);
		// Only cards parented to the grid's transform count as board tiles, so hand tiles, whose
		// parent is null, are left out.
		Assert.All(Object.FindObjectsOfType<GameCard>().Where(c => c.transform.parent == Play.Grid().transform), c => Assert.False(c.belongs_to_player));
	}
}
