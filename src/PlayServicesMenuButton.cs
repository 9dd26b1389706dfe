/*
 * Shows or hides one menu button according to its ButtonType. Authenticate and Challenges buttons
 * only switch the sprite name of a UISprite between a lit and a plain version. The other types,
 * apart from none, enable or disable the UIButton and play a tween forward or in reverse. A none
 * button ignores both calls. Only a Challenges button decides for itself at Start, hiding when
 * ChallengeManager.instance.State is 2; the others wait for calls from outside.
 */
using UnityEngine;

public class PlayServicesMenuButton : MonoBehaviour {
    public enum ButtonType {
        none,
        Authenticate,
        Signout,
        Achievements,
        Events,
        LeaderBoard,
        LeaderBoardChilds,
        Challenges
    };
    
    public ButtonType type;
    private UITweener tween;
    private UIButton button;
    private UISprite sprite;
    
    void Awake(){
        tween = GetComponent<UITweener>();

        if(type == ButtonType.Authenticate || type == ButtonType.Challenges){
            // Only these two types look up a sprite, and Show and Hide dereference it for them, so
            // such a button needs a UISprite on itself or on a child.
            sprite = GetComponentInChildren<UISprite>();
        }
        
        button = GetComponent<UIButton>();
    }
    
    void Start(){
        if(type == ButtonType.Challenges){
            if(ChallengeManager.instance.State == 2){
                Hide();
            }else{
                Show();
            }
        }
    }
    
    public void Show(){
        if(type == ButtonType.Authenticate){
            sprite.spriteName = "games_controller_grey";
        }
        
        if(type == ButtonType.Challenges){
            sprite.spriteName = "games_matches_green";
        }
        
        if(type == ButtonType.Achievements || 
           type == ButtonType.Signout || 
           type == ButtonType.Events ||
           type == ButtonType.LeaderBoard || 
           type == ButtonType.LeaderBoardChilds){
            if(button != null){
                button.enabled = true;
            }

            if(tween != null){
                tween.Play();
            }
        }
    }
    
    public void Hide(){
        if(type == ButtonType.Authenticate){
            sprite.spriteName = "games_controller";
        }
        
        if(type == ButtonType.Challenges){
            sprite.spriteName = "games_matches";
        }
        
        if(type == ButtonType.Achievements || 
           type == ButtonType.Signout || 
           type == ButtonType.Events ||
           type == ButtonType.LeaderBoard || 
           type == ButtonType.LeaderBoardChilds){
            if(button != null){
                button.enabled = false;
            }

            if(tween != null){
                tween.PlayReverse();
            }
        }
    }
}
