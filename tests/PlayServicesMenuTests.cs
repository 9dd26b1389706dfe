/*
 * Builds a Play Services menu from buttons that each have an icon sprite, a UIButton and a tween.
 * It checks that icons, enabled states, tweens and the quests manager follow sign-in and a
 * confirmed sign-out. It also checks how often leaderboard scores and achievement unlocks are
 * sent, by counting calls in the captured log.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class PlayServicesMenuTests : SceneTest {
    static PlayServicesMenuButton MenuButton(GameObject menu, string name, PlayServicesMenuButton.ButtonType type, string functionName){
        // Each button sends its function name to the menu object, where PlayServicesMenuControl
        // receives it.
        GameObject button = Button(menu, name, menu, functionName);
        button.AddComponent<UIButton>();
        button.AddComponent<UITweener>();
        Child(button, "Icon").AddComponent<UISprite>();
        PlayServicesMenuButton menuButton = button.AddComponent<PlayServicesMenuButton>();
        menuButton.type = type;
        return menuButton;
    }

    static GameObject Menu(params PlayServicesMenuButton.ButtonType[] types){
        GameObject menu = new GameObject("Menu");
        // The menu stays inactive while its buttons are assigned. It is then activated and given
        // one frame, so the control starts up with its buttons already in place.
        menu.SetActive(false);
        PlayServicesMenuControl control = menu.AddComponent<PlayServicesMenuControl>();
        control.buttons = new PlayServicesMenuButton[types.Length];
        for(int i = 0; i < types.Length; i++){
            // The Authenticate button sends "SignIn"; every other type sends its own enum name as
            // the function.
            control.buttons[i] = MenuButton(menu, types[i].ToString(), types[i], types[i] == PlayServicesMenuButton.ButtonType.Authenticate ? "SignIn" : types[i].ToString());
        }
        control.challengeButton = MenuButton(menu, "Challenges", PlayServicesMenuButton.ButtonType.Challenges, "CheckChallenge");
        menu.SetActive(true);
        Host.Frame();
        return menu;
    }

    [Fact]
    public void ButtonsFollowSignInAndConfirmedSignOut(){
        Menu(PlayServicesMenuButton.ButtonType.Authenticate, PlayServicesMenuButton.ButtonType.Achievements);
        UISprite authenticate = GameObject.Find("Authenticate").GetComponentInChildren<UISprite>();
        GameObject achievements = GameObject.Find("Achievements");

        Assert.Equal("games_controller", authenticate.spriteName);
        Assert.False(achievements.GetComponent<UIButton>().enabled);
        Assert.Equal("games_matches_green", GameObject.Find("Challenges").GetComponentInChildren<UISprite>().spriteName);
        Tap("Achievements");
        // While signed out, tapping the disabled Achievements button shows nothing.
        Assert.Equal(0, Count("showAchievements"));

        Tap("Authenticate");
        Host.Frame();
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal("games_controller_grey", authenticate.spriteName);
        Assert.True(achievements.GetComponent<UIButton>().enabled);
        // After sign-in the tween has started, so its factor is above 0; after sign-out it is back
        // at 0.
        Assert.True(achievements.GetComponent<UITweener>().tweenFactor > 0);
        Assert.True(QuestsManager.instance.active);
        Tap("Achievements");
        Assert.Equal(1, Count("showAchievements"));
        Tap("Challenges");
        Assert.Equal(1, Count("showQuestList"));

        Tap("Authenticate");
        // Signing out first asks for confirmation, and the player stays signed in until OK is
        // tapped.
        Assert.Equal("Do you want to sign out?", PopUpMessage());
        Assert.True(PlayGameServices.isSignedIn());
        Tap("OK");
        Host.Frame();
        Assert.False(PlayGameServices.isSignedIn());
        Assert.Equal("games_controller", authenticate.spriteName);
        Assert.False(achievements.GetComponent<UIButton>().enabled);
        Assert.Equal(0, achievements.GetComponent<UITweener>().tweenFactor);
        Assert.False(QuestsManager.instance.active);
    }

    [Fact]
    public void ScoresAndAchievementsAreSentOnceEach(){
        GameObject menu = Menu();
        AchievementsManager.instance.Initialize();
        PlayGameServices.authenticate();
        PlayerPrefs.SetInt("MonsterKillCount", 120);
        // 120 kills against 100 already submitted, so the kill score has changed since the last
        // send.
        AchievementsManager.instance.SetSubimitedKey("MonsterKillCount", 100);
        Profile.AddGold(30, true);
        // Only the gold added with true shows up on the gold leaderboard below, where it is 30
        // rather than 80.
        Profile.AddGold(50, false);

        menu.SendMessage("LeaderBoard");
        Assert.Equal(120, PlayGameServices.scores[Constants.LEADERBOARD_MONSTERKILL_ID]);
        Assert.Equal(30, PlayGameServices.scores[Constants.LEADERBOARD_GOLDCOLECTED_ID]);
        menu.SendMessage("LeaderBoard");
        // Two LeaderBoard messages give two submissions in total, one per leaderboard, but open
        // the leaderboards twice.
        Assert.Equal(2, Count("submitScore"));
        Assert.Equal(2, Count("showLeaderboards"));

        menu.SendMessage("Achievements");
        menu.SendMessage("Achievements");
        // Sending Achievements twice unlocks only once.
        Assert.Equal(1, Count("unlockAchievement"));
        Assert.Equal(3, AchievementsManager.total_GPS_Calls);
    }
}
