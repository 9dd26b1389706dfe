using UnityEngine;

/// <summary>
/// The player's inventory, saved in PlayerPrefs.
/// </summary>
public static class Profile {
    public static int gold;
    public static bool levelHasStarted;

    public static void LoadInventory(){
        gold = PlayerPrefs.GetInt("Gold", 0);
    }

    /// <summary>
    /// Adds gold and saves it; countAsCollected also adds it to the GoldColectCount achievement counter.
    /// </summary>
    public static void AddGold(int amount, bool countAsCollected){
        gold += amount;
        PlayerPrefs.SetInt("Gold", gold);
        if(countAsCollected){
            PlayerPrefs.SetInt("GoldColectCount", AchievementsManager.instance.GetKeyValue("GoldColectCount") + amount);
        }
        PlayerPrefs.Save();
    }
}
