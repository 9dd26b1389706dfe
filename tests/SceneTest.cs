using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene, with cleared PlayerPrefs and services, and keeps what the
/// services log.
/// </summary>
public abstract class SceneTest {
    protected StringWriter log = new StringWriter();

    protected SceneTest(){
        Host.Clear();
        Console.SetOut(log);
        Heyzap.HeyzapAds.offline = false;
        Prime31.GPGManager.authenticationSucceededEvent = null;
        Prime31.GPGManager.authenticationFailedEvent = null;
        Prime31.GPGManager.userSignedOutEvent = null;
        Prime31.PlayGameServices.signOut();
        QuestsManager.instance.Deactivate();
        Constants.gameMode = Constants.GAME_MODE.Arcade;
        Profile.levelHasStarted = false;
    }

    protected static GameObject Child(GameObject parent, string name){
        GameObject child = new GameObject(name);
        child.transform.parent = parent?.transform;
        return child;
    }

    // A button that sends functionName to target when tapped.
    protected static GameObject Button(GameObject parent, string name, GameObject target, string functionName){
        GameObject button = Child(parent, name);
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = functionName;
        return button;
    }

    protected static void Tap(string buttonName){
        GameObject.Find(buttonName).SendMessage("OnClick");
    }

    protected static string PopUpMessage(){
        return GameObject.Find("Message").GetComponent<UILabel>().text;
    }

    protected int Count(string logged){
        string text = log.ToString();
        return (text.Length - text.Replace(logged, "").Length) / logged.Length;
    }
}
