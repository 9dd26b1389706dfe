/// <summary>
/// The current challenge, a quest of the games service; State 2 means there is none to show.
/// </summary>
public class ChallengeManager {
    public static readonly ChallengeManager instance = new ChallengeManager();
    public int State;

    public void ShowCurrent(){
        Prime31.PlayGameServices.showQuestList();
    }
}
