/// <summary>
/// State carried between scenes. Static fields survive Application.LoadLevel, which replaces
/// every scene object.
/// </summary>
public static class ApplicationModel {
	/// <summary>
	/// The opponent of the next match. -1 is the tutorial guide.
	/// </summary>
	public static int enemy_id = 0;
	/// <summary>
	/// True at start: TutorialCutscene shows its introduction only after a "win" with neither
	/// tutorial_complete nor demo_complete set, and the retry line after a loss.
	/// </summary>
	public static bool player_won = true;
	public static bool tutorial_complete = false;
	public static bool demo_complete = false;
	/// <summary>
	/// CycleBossSprites only cycles while this is false.
	/// </summary>
	public static bool start_up = false;
	public static float fx_volume = 1f;
	/// <summary>
	/// The scene LoadingScene opens next.
	/// </summary>
	public static string level_to_load;
}
