// Plain stand-ins for the device's and the store's services: each logs its calls and does no more.
// AdMob (ads), EasyAnalytics (analytics), PushNotificationsAndroid (notifications) and Billing (the
// store, which sells nothing here, so every product answers unpaid).
using UnityEngine;

public static class AdMob {
    public static void ShowInterstitial(){
        Debug.Log("AdMob.ShowInterstitial");
    }
}

public class EasyAnalytics {
    public static readonly EasyAnalytics Instance = new EasyAnalytics();

    public void trackerWithTrackingId(string trackingId){ Debug.Log("EasyAnalytics.trackerWithTrackingId " + trackingId); }
    public void setStartSession(bool start){ Debug.Log("EasyAnalytics.setStartSession " + start); }
    public void sendView(string view){ Debug.Log("EasyAnalytics.sendView " + view); }
}

public class PushNotificationsAndroid {
    public static readonly PushNotificationsAndroid instance = new PushNotificationsAndroid();

    public void clearLocalNotifications(){ Debug.Log("PushNotificationsAndroid.clearLocalNotifications"); }
}

public static class Billing {
    public static void RequestProduct(string product){
        Debug.Log("Billing.RequestProduct " + product + ": unpaid");
    }
}
