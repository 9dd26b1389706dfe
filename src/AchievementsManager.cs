using UnityEngine;

/// <summary>
/// Progress counters saved in PlayerPrefs, and the achievements they earn on the games service.
/// </summary>
public class AchievementsManager {
    public static readonly AchievementsManager instance = new AchievementsManager();

    /// <summary>
    /// Calls made to the games service this session.
    /// </summary>
    public static int total_GPS_Calls;

    // The counter, the count that earns the achievement, and its service id (placeholders).
    static readonly (string counter, int count, string id)[] achievements = {
        ("MonsterKillCount", 100, "YOUR_ACHIEVEMENT_MONSTERKILL_ID"),
        ("GoldColectCount", 1000, "YOUR_ACHIEVEMENT_GOLDCOLECTED_ID")
    };

    public void Initialize(){
        total_GPS_Calls = 0;
    }

    public int GetKeyValue(string key){
        return PlayerPrefs.GetInt(key, 0);
    }

    public int GetKeySubimited(string key){
        return PlayerPrefs.GetInt(key + "Subimited", 0);
    }

    public void SetSubimitedKey(string key, int value){
        PlayerPrefs.SetInt(key + "Subimited", value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sends the achievements that the counters have earned and that weren't sent before.
    /// </summary>
    public void RefreshAchievements(){
        foreach(var achievement in achievements){
            if(GetKeyValue(achievement.counter) >= achievement.count && PlayerPrefs.GetInt(achievement.id, 0) == 0){
                total_GPS_Calls++;
                Prime31.PlayGameServices.unlockAchievement(achievement.id, false);
                PlayerPrefs.SetInt(achievement.id, 1);
            }
        }
        PlayerPrefs.Save();
    }
}
