/*
 * Turns an Escape or Space key press into a click on the right back button. While the tutorial
 * panel is active the key is ignored. Otherwise the first active panel among the popup, the item
 * forge and the about panel, in that order, gets its first active child tagged BackButton clicked.
 * With none of them open, any object tagged BackButton is clicked, or else the pause button while
 * time is running. Clicks go out as a "Send" message that needs no receiver.
 */
using UnityEngine;

public class BackButtonHandler : MonoBehaviour{
    private GameObject popUp;
    private GameObject forge;
    private GameObject about;
    private GameObject pauseButton;
    private GameObject tutorial;

    void Update(){
        if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)) {
            tutorial = GameObject.Find ("TutorialPanel");
            if(tutorial != null && tutorial.activeSelf == true){
                return;
            }

            popUp = GameObject.Find ("PopUp");
            forge = GameObject.Find ("ItemForge");
            about = GameObject.Find ("Panel_about");
            pauseButton = GameObject.Find("btnPause");
            
            if (popUp != null && popUp.activeSelf == true) {
                SendClick(FindFirstChildActiveBackButton(popUp));
            } else if (forge != null && forge.activeSelf == true) {
                SendClick(FindFirstChildActiveBackButton(forge));
            } else if (about != null && about.activeSelf == true) {
                SendClick(FindFirstChildActiveBackButton(about));
            } else {
                GameObject backButton = GameObject.FindWithTag("BackButton");
                
                if(backButton != null){
                    SendClick(backButton);
                } else if(pauseButton != null && Time.timeScale != 0){
                   SendClick(pauseButton);
                } 
            }
            }
        }

    void SendClick(GameObject button){
        // Null when the open panel has no active back button; the key then does nothing.
        if(button != null){
            button.SendMessage("Send", SendMessageOptions.DontRequireReceiver);
        }
    }
    
    GameObject FindFirstChildActiveBackButton(GameObject go){
        // GetComponentsInChildren returns the panel's own transform too and, by default, only
        // active objects, in depth-first order, so the first match wins.
        Transform[] transforms = go.transform.GetComponentsInChildren<Transform>();
        
        foreach (Transform item in transforms) {
            if(item.tag == "BackButton" && item.gameObject.activeSelf == true){
                return item.gameObject;
            }
        }
        
        return null;
    }
}
