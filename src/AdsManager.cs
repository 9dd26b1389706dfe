/// <summary>
/// Shows the ads that the listeners and buttons ask for.
/// </summary>
public static class AdsManager {
    public static void ShowAdMob(){
        AdMob.ShowInterstitial();
    }

    public static void DisplayRewardVideo(){
        Heyzap.HZIncentivizedAd.ShowWithOptions(new Heyzap.HZShowOptions() { Tag = Constants.HZTAG_FREEGOLD });
    }
}
