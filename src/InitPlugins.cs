using UnityEngine;
using System.Collections;

/// <summary>
/// Start-up: sets language, starts ads, analytics and sign-in, then loads the first scene.
/// </summary>
public class InitPlugins : MonoBehaviour {

    [HideInInspector]
    public GameObject intro;
    [HideInInspector]
    public UILabel introLabel;
    [HideInInspector]
    public GameObject introTapLabel;

    private bool introDone;
    [HideInInspector]
    public GameObject loading;

    private bool popupDismissed;

    public float[] introLabelDelay = new float[3];

    void Awake()
    {
        // Define o idioma
        string lang = "English"; 
        string accronym = "en";

        // Languages with no case fall to English.
        switch(Application.systemLanguage){
            /* ------------------------------------ */
            /* Please add new languages here        */
            /* ------------------------------------ */
            case SystemLanguage.Portuguese:  
                lang = "Portuguese"; 
                accronym = "pt";
                break; 
            case SystemLanguage.Japanese: 
                lang = "Japanese";
                accronym = "ja";
                break; 
            
            /* ------------------------------------ */
            /* English goes here, do not change     */
            /* ------------------------------------ */
            default: 
                lang = "English"; 
                accronym = "en";
                break; 
        }

        // Saved before LoadInventory and any scene load, so later localization reads this choice.
        PlayerPrefs.SetString("Language", lang);
        PlayerPrefs.Save();

        Profile.LoadInventory();
    }
    

    #region Facebook
    void FacebookInitCallback(){
    }
    #endregion

    IEnumerator Start()
    {
        // Inicializa HeyZap
        Heyzap.HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
            
        // Fetch ads
        Heyzap.HZVideoAd.setDisplayListener(
        (adEvent, tag)=>
        {
            // If ad not available, try to get another one
            if(adEvent == "failed" || adEvent == "show")
            {
                Heyzap.HZVideoAd.Fetch(tag);
            }
            
            // if 3rd-party video ad not available, load 3rd-party interstitial
            if(adEvent == "failed")
            {
                // A failed video falls back to an interstitial with the same tag.
                Heyzap.HZInterstitialAd.ShowWithOptions(new Heyzap.HZShowOptions() { Tag = tag });
            }
            
            // Se abriu um video, pausa audio listener
            if(adEvent == "audio_starting")
            {
                // Game audio is paused while an ad plays sound and resumed when it ends.
                AudioListener.pause = true;
            }
            // Se fechou um video, despausa audio listener
            if(adEvent == "audio_finished")
            {
                AudioListener.pause = false;
            }
            
            return;
        } );
        
        // Has the same behavior as the above
        Heyzap.HZInterstitialAd.setDisplayListener(
        (adEvent, tag)=>
        {
            // If ad not available, try to get another one
            if(adEvent == "failed" || adEvent == "show")
            {
                Heyzap.HZInterstitialAd.Fetch(tag);
            }
            
            // if 3rd-party video ad not available, load AdMob interstitial
            if(adEvent == "failed")
            {
                // A failed interstitial falls back to AdMob.
                AdsManager.ShowAdMob();
            }
            
            // Se abriu um video, pausa audio listener
            if(adEvent == "audio_starting")
            {
                AudioListener.pause = true;
            }
            // Se fechou um video, despausa audio listener
            if(adEvent == "audio_finished")
            {
                AudioListener.pause = false;
            }
            
            return;
        } );

        Heyzap.HZIncentivizedAd.SetDisplayListener(
            (adEvent, tag)=>
            {
                // If ad not available, try to get another one
                if(adEvent == "failed" || adEvent == "show")
                {
                    Heyzap.HZIncentivizedAd.Fetch(tag);
                }
                
                // if video not available, tell the player
                if(adEvent == "failed")
                {
                    // A failed rewarded video tells the player instead of falling back to another
                    // ad.
                    PopUpManager.GetInstance().Show(Localization.instance.Get("STR_MAT_WATCH_VIDEO_TITLE"), Localization.instance.Get("STR_MAT_VIDEO_NOT_AVAILABLE"));
                }
                
                // Se abriu um video, pausa audio listener
                if(adEvent == "audio_starting")
                {
                    AudioListener.pause = true;
                }
                // Se fechou um video, despausa audio listener
                if(adEvent == "audio_finished")
                {
                    AudioListener.pause = false;
                }

                if(adEvent == "incentivized_result_complete")
                {
                    // The only place the video gold is given, on a completed view.
                    Profile.AddGold(Constants.VUNGLE_GOLD_REWARD, false);
                    
                    PopUpManager.GetInstance().Show(Localization.instance.Get("STR_MAT_WATCH_VIDEO_TITLE"), string.Format(Localization.instance.Get("STR_GOLD_RECIEVED"), Constants.VUNGLE_GOLD_REWARD));

                    // Atualiza a interface caso esteja em jogo
                    GameObject _Main = GameObject.Find("_Main Camera");
                    if(_Main != null){
                        _Main.SendMessage("UpdateGoldUI");
                    }
                }
                
                return;
            } );

        // The game mode is read at launch, so only the tag for that mode is pre-fetched.
        Heyzap.HZVideoAd.Fetch(Constants.gameMode == Constants.GAME_MODE.Arcade ? Constants.PLAYHAVEN_SURVIVAL : Constants.PLAYHAVEN_TOURNAMENT);

        Heyzap.HZVideoAd.Fetch(Constants.PLAYHAVEN_END_GAME_WIN);
        
        // Pre-route interstitials such as playhaven ones
        Heyzap.HZInterstitialAd.Fetch(Constants.gameMode == Constants.GAME_MODE.Arcade ? Constants.PLAYHAVEN_SURVIVAL : Constants.PLAYHAVEN_TOURNAMENT);
        
        Heyzap.HZInterstitialAd.Fetch(Constants.PLAYHAVEN_END_GAME_WIN); // PH ENDGAME

        // Pre-route incentivized videos (Vungle)
        Heyzap.HZIncentivizedAd.Fetch(Constants.HZTAG_FREEGOLD);
           
        
        AchievementsManager.instance.Initialize();
        PushNotificationsAndroid.instance.clearLocalNotifications();
        
        EasyAnalytics.Instance.trackerWithTrackingId(Constants.GOOGLE_ANALYTICS_ANDROID_ID);
        EasyAnalytics.Instance.setStartSession(true); 
        EasyAnalytics.Instance.sendView("/DemonsAndDungeons");

        // Sign-in result comes through GPGManager events, which PlayServicesMenuControl listens
        // for.
        Prime31.PlayGameServices.authenticate();    

        // Runs last so every service above has started before the scene changes.
        LoadGame();
        
        IconDictionary.Init();
        
        // IAP
        IAP.instance.RequestProduct(IAP.instance.starterPackProduct);

        yield return null;
    }

    private void Sigin()
    {
    }
            
    private void Close()
    {
        popupDismissed = true;
    }
    
    private void LoadGame()
    {
        loading.SetActive(true);
        intro.SetActive(false);
        
        // Clears the tournament draw lock on every launch.
        PlayerPrefs.SetInt(Constants.TOURNAMENT_DRAW_LOCKED_KEY, 0);

        // A first game (flag still 0) goes straight into the dungeon; later launches open the
        // menu.
        if(PlayerPrefs.GetInt(Constants.FIRST_GAME_KEY, 0) == 0){
            Application.LoadLevel("dungeon 1");
        } else {
            Application.LoadLevel("menu_new");
        }
    }
}
