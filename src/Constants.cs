/// <summary>
/// Game-wide settings: the game mode, ad tags, service ids and PlayerPrefs keys.
/// </summary>
public static class Constants {
    public enum GAME_MODE {
        Arcade,
        CustomGame,
        Tournament,
        Campaign
    };

    public static GAME_MODE gameMode;

    // Ad tags
    public const string PLAYHAVEN_SURVIVAL = "survival";
    public const string PLAYHAVEN_TOURNAMENT = "tournament";
    public const string PLAYHAVEN_END_GAME_WIN = "end_game_win";
    public const string HZTAG_FREEGOLD = "freegold";
    public const int VUNGLE_GOLD_REWARD = 50;

    // Service ids: placeholders, as the Heyzap publisher id is.
    public const string GOOGLE_ANALYTICS_ANDROID_ID = "YOUR_GOOGLE_ANALYTICS_ID";
    public const string LEADERBOARD_MONSTERKILL_ID = "YOUR_LEADERBOARD_MONSTERKILL_ID";
    public const string LEADERBOARD_GOLDCOLECTED_ID = "YOUR_LEADERBOARD_GOLDCOLECTED_ID";

    // PlayerPrefs keys
    public const string TOURNAMENT_DRAW_LOCKED_KEY = "TournamentDrawLocked";
    public const string FIRST_GAME_KEY = "FirstGame";

    public const float HIT_FLASH_DURATION = 0.1f;
}
