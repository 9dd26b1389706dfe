/*
 * Walks the free-gold video offer in Portuguese from start to finish. Cancelling the prompt never
 * shows an ad. Confirming it pauses the audio, and one frame later the 50 gold is granted, saved
 * and announced. A second offer through the in-game message finds no video while offline and
 * grants nothing.
 */
using UnityEngine;
using Xunit;

public class FreeGoldTests : SceneTest {
    [Fact]
    public void ConfirmedVideoGivesTheRewardOnce(){
        Program.StartUp(SystemLanguage.Portuguese);
        GameObject menuButton = Button(null, "ButtonFreeGoldVungle", null, "FreeGoldVungle");
        // The tap's "FreeGoldVungle" message goes to the button itself, so it reaches the
        // FreeGoldButton added on the next line.
        menuButton.GetComponent<UIButtonMessage>().target = menuButton;
        menuButton.AddComponent<FreeGoldButton>();

        Tap("ButtonFreeGoldVungle");
        Assert.Equal("Assistir a um vídeo para ganhar 50 de ouro?", PopUpMessage());
        Tap("Cancel");
        Assert.False(GameObject.Find("PopUp"));
        // Count scans the captured console output, so zero means cancelling never reached the ad
        // call.
        Assert.Equal(0, Count("HZIncentivizedAd.ShowWithOptions"));

        // The video loaded at start-up still plays offline; no other loads after it.
        Heyzap.HeyzapAds.offline = true;
        Tap("ButtonFreeGoldVungle");
        Tap("OK");
        Assert.True(AudioListener.pause);
        // Gold stays at 0 while the video is still playing; the reward only lands after the next
        // frame.
        Assert.Equal(0, Profile.gold);
        Host.Frame();
        Assert.False(AudioListener.pause);
        Assert.Equal(50, Profile.gold);
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Você recebeu 50 de ouro!", PopUpMessage());
        Tap("OK");

        GameObject inGame = new GameObject("InGameFreeGold");
        inGame.AddComponent<FreeGoldButton>();
        inGame.SendMessage("FreeGoldVungleInGame");
        Tap("OK");
        Host.Frame();
        Assert.Equal("Nenhum vídeo disponível agora. Tente novamente mais tarde.", PopUpMessage());
        Assert.Equal(50, Profile.gold);
        // The 50 video gold was granted above, yet the collected-gold counter is still 0.
        Assert.Equal(0, AchievementsManager.instance.GetKeyValue("GoldColectCount"));
    }
}
