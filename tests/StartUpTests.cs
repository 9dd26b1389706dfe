/*
 * Runs Program.StartUp for several device languages and checks the loaded level, the saved
 * language, the cleared tournament draw lock, the loading screen, sign-in and a logged product
 * request. A second test checks that ad requests fall back from video to interstitial to AdMob,
 * and that audio stays paused only while an ad plays.
 */
using Heyzap;
using UnityEngine;
using Xunit;

public class StartUpTests : SceneTest {
    /// <summary>
    /// Each case pairs a first-game flag with the level expected to load; German is saved as
    /// English.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.English, 0, "dungeon 1", "English")]
    [InlineData(SystemLanguage.Portuguese, 1, "menu_new", "Portuguese")]
    [InlineData(SystemLanguage.Japanese, 1, "menu_new", "Japanese")]
    [InlineData(SystemLanguage.German, 0, "dungeon 1", "English")]
    public void StartUpLoadsTheFirstLevelAndSavesTheLanguage(SystemLanguage device, int firstGamePlayed, string level, string language){
        PlayerPrefs.SetInt(Constants.FIRST_GAME_KEY, firstGamePlayed);
        PlayerPrefs.SetInt(Constants.TOURNAMENT_DRAW_LOCKED_KEY, 1);

        Program.StartUp(device);

        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(language, PlayerPrefs.GetString("Language"));
        // The default of 1 means a result of 0 can only come from a value that was actually stored
        // as 0.
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.TOURNAMENT_DRAW_LOCKED_KEY, 1));
        Assert.True(GameObject.Find("Loading"));
        Assert.False(GameObject.Find("Intro"));
        Assert.True(Prime31.PlayGameServices.isSignedIn());
        // Count finds this exact log line once, so the starter pack is requested a single time.
        Assert.Equal(1, Count("Billing.RequestProduct starter_pack"));
    }

    [Fact]
    public void AdListenersFallBackAndPauseTheAudio(){
        Program.StartUp(SystemLanguage.English);

        // Only the arcade tag is fetched: a tournament video fails, then the interstitial, then AdMob shows.
        HZVideoAd.ShowWithOptions(new HZShowOptions() { Tag = Constants.PLAYHAVEN_TOURNAMENT });
        Assert.Equal(1, Count("HZInterstitialAd.ShowWithOptions " + Constants.PLAYHAVEN_TOURNAMENT));
        Assert.Equal(1, Count("AdMob.ShowInterstitial"));
        Assert.False(AudioListener.pause);

        // The failed video was fetched again, so it shows now, with the audio paused while it plays.
        HZVideoAd.ShowWithOptions(new HZShowOptions() { Tag = Constants.PLAYHAVEN_TOURNAMENT });
        Assert.True(AudioListener.pause);
        Host.Frame();
        Assert.False(AudioListener.pause);

        // A survival interstitial pauses the audio until the next frame, and the AdMob count stays
        // at 1, so no fallback took place.
        HZInterstitialAd.ShowWithOptions(new HZShowOptions() { Tag = Constants.PLAYHAVEN_SURVIVAL });
        Assert.True(AudioListener.pause);
        Host.Frame();
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Count("AdMob.ShowInterstitial"));
    }
}
