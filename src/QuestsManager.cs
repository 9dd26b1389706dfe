/// <summary>
/// The games service's quests, active while the player is signed in.
/// </summary>
public class QuestsManager {
    public static readonly QuestsManager instance = new QuestsManager();
    public bool active;

    public void Initialize(){
        active = true;
    }

    public void Deactivate(){
        active = false;
    }
}
