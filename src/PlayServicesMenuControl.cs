/*
 * Keeps the Play Games menu buttons in step with sign-in state and handles their clicks. Start
 * subscribes to the GPGManager sign-in events, then shows or hides every button according to the
 * current state. Later events do the same, and a successful sign-in also starts quests and loads
 * events. The click handlers check sign-in before opening achievements, quests or leaderboards,
 * and signing out goes through a confirmation popup. RemoveListener undoes the subscriptions;
 * nothing here calls it.
 */
using UnityEngine;

public class PlayServicesMenuControl : MonoBehaviour {

    public PlayServicesMenuButton[] buttons;
    public PlayServicesMenuButton challengeButton;
    
    private bool lbbShow;
    /// <summary>
    /// Caches buttons.Length at Start; ShowButtons and HideButtons loop to this value, so a later
    /// change to the array's length is not seen.
    /// </summary>
    private int bLength;
    
    /// <summary>
    /// Start sets both flags to false, so the print calls they guard stay silent unless the code is
    /// changed.
    /// </summary>
    private bool debug;
    private bool service_debug;

    void Start() {
        debug = false;
        service_debug = false;
        lbbShow = false;
        bLength = buttons.Length;
        AddListener();

        if (!Prime31.PlayGameServices.isSignedIn()) {
            HideButtons();
        }else{
            ShowButtons();
        }
    }

    void userSignedOutEvent(){
        if(debug){
            print("event: usersignedout complete");
        }

        HideButtons();
    }
    
    void authenticationSucceededEvent( string param ){
        if(debug){
            print("event: authentication complete");
        }

        ShowButtons();
        // Quests and events are loaded only after a successful sign-in; SignOutConfirm deactivates
        // the quests again.
        QuestsManager.instance.Initialize();
        Prime31.PlayGameServices.loadAllEvents();
    }
    
    void authenticationFailedEvent( string error ){
        if(debug){
            print("event: authentication failed " + error);
        }

        HideButtons();
    }

    void CheckChallenge(){
        ChallengeManager.instance.ShowCurrent();
    }


   
    // sign in/out
    void SignIn(){
        if(debug){
            print("Button Sigin");
        }

        // When signed in this only asks to sign out; when signed out it signs in.
        if( Prime31.PlayGameServices.isSignedIn()){ 
            SignOut();
            return;
        }

        Prime31.PlayGameServices.authenticate();
    }

    void SignOut(){
        if(debug){
            print("Button Signout");
        }

        // The ButtonAction names SignOutConfirm on this object as the popup's target, and
        // SignOutConfirm rechecks sign-in because the state can change while the popup is open.
        PopUpManager.GetInstance().Show(Localization.instance.Get("STR_PGS_OUT_TITLE"), Localization.instance.Get("STR_PGS_OUT_CONFIRM"), PopUpManager.PopUpButtons.OkAndCancel, new ButtonAction(gameObject, "SignOutConfirm"));
    }

    void SignOutConfirm(){
        if( !Prime31.PlayGameServices.isSignedIn()){ 
            return;
        }

        Prime31.PlayGameServices.signOut();
        HideButtons();
        QuestsManager.instance.Deactivate();
    }

    void Achievements(){
        if(debug){
            print("Button Achievement");
        }
        
        if( !Prime31.PlayGameServices.isSignedIn()){
            return;
        }

        AchievementsManager.instance.RefreshAchievements();
        Prime31.PlayGameServices.showAchievements();
    }

    void Quests(){
        if(debug){
            print("Button Quests");
        }
        
        if( !Prime31.PlayGameServices.isSignedIn()){
            return;
        }

        Prime31.PlayGameServices.showQuestList();
    }
    

    void LeaderBoard(){
        if(debug){
            print("show/hide LeaderBoardButtons");
        }
        
        if( !Prime31.PlayGameServices.isSignedIn()){ 
            return;
        }

        // Any higher counts are submitted before the list opens, and both callees check sign-in
        // again on their own.
        RefreshLeaderBoard();
        LeaderBoardAll();
    }

    void LeaderBoardAll(){
        if(debug){
            print("Button LeaderBoard All");
        }
        
        if( !Prime31.PlayGameServices.isSignedIn()){ 
            return;
        }
        
        Prime31.PlayGameServices.showLeaderboards();
    }
    
    void RefreshLeaderBoard(){
        if( !Prime31.PlayGameServices.isSignedIn()){
            return;
        }
        
        bool shouldUpdateLastSubmissionTimestamp = false;
        int trueValue = AchievementsManager.instance.GetKeyValue("MonsterKillCount");
        // Submits only when the live count exceeds the last submitted value, then records that
        // value. For example, a kill count of 120 after 100 was sent submits 120 once, and the
        // next refresh sends nothing until the count grows. Each submit also increments
        // total_GPS_Calls.
        if(trueValue > AchievementsManager.instance.GetKeySubimited("MonsterKillCount")){
            AchievementsManager.total_GPS_Calls++;
            Prime31.PlayGameServices.submitScore(Constants.LEADERBOARD_MONSTERKILL_ID, trueValue);
            AchievementsManager.instance.SetSubimitedKey("MonsterKillCount", trueValue);
            shouldUpdateLastSubmissionTimestamp = true;
            if(service_debug){
                print("|_Subimited " + trueValue + "\n  |_Total gps calls: " + AchievementsManager.total_GPS_Calls);
            }
        }
  
        // Gold collected follows the same rule, compared against its own last submitted value.
        trueValue = AchievementsManager.instance.GetKeyValue("GoldColectCount");
        if(trueValue > AchievementsManager.instance.GetKeySubimited("GoldColectCount")){
            AchievementsManager.total_GPS_Calls++;
            Prime31.PlayGameServices.submitScore(Constants.LEADERBOARD_GOLDCOLECTED_ID, trueValue);
            AchievementsManager.instance.SetSubimitedKey("GoldColectCount", trueValue);
            shouldUpdateLastSubmissionTimestamp = true;
            if(service_debug){
                print("|_Subimited " + trueValue + "\n  |_Total gps calls: " + AchievementsManager.total_GPS_Calls);
            }
        }


    }
    
    void AddListener(){
        if(debug){
            print(" === Listeners Added ===");
        }
        
        Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        Prime31.GPGManager.userSignedOutEvent += userSignedOutEvent;
    }

    public void RemoveListener(){
        if(debug){
            print(" === Listeners Removed ===");
        }
        // Each removal must match the handler added in AddListener; removing a handler that was
        // never added does nothing.
        Prime31.GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        Prime31.GPGManager.userSignedOutEvent -= userSignedOutEvent;
    }
    
    void ShowButtons(){
        for(int i = 0; i < bLength; i ++){
            buttons[i].Show();
        }
    }
    
    void HideButtons(){
        for(int i = 0; i < bLength; i ++){
            buttons[i].Hide();
        }
    }
}
