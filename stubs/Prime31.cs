// A plain stand-in for the sign-in and games service: it logs each call; authenticate signs in at
// once, signOut signs out, and submitScore keeps the last score sent to each board in scores.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
    public static class GPGManager {
        public static Action<string> authenticationSucceededEvent;
        public static Action<string> authenticationFailedEvent;
        public static Action userSignedOutEvent;
    }

    public static class PlayGameServices {
        static bool signedIn;
        public static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void authenticate(){
            Debug.Log("PlayGameServices.authenticate");
            signedIn = true;
            GPGManager.authenticationSucceededEvent?.Invoke("player");
        }

        public static bool isSignedIn(){ return signedIn; }

        public static void signOut(){
            Debug.Log("PlayGameServices.signOut");
            signedIn = false;
            GPGManager.userSignedOutEvent?.Invoke();
        }

        public static void submitScore(string leaderboardId, long score){
            Debug.Log("PlayGameServices.submitScore " + leaderboardId + " " + score);
            scores[leaderboardId] = score;
        }

        /// <summary>
        /// These only log, where the real service unlocks the achievement or opens the named
        /// screen.
        /// </summary>
        public static void unlockAchievement(string achievementId, bool showsCompletionNotification){ Debug.Log("PlayGameServices.unlockAchievement " + achievementId); }
        public static void loadAllEvents(){ Debug.Log("PlayGameServices.loadAllEvents"); }
        public static void showAchievements(){ Debug.Log("PlayGameServices.showAchievements"); }
        public static void showQuestList(){ Debug.Log("PlayGameServices.showQuestList"); }
        public static void showLeaderboards(){ Debug.Log("PlayGameServices.showLeaderboards"); }
    }
}
