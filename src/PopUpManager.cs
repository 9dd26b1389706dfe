/*
 * Builds the pop-up on first use, hidden, with Title and Message labels and Cancel and OK children
 * whose UIButtonMessage sends OnCancel or OnOk back to the pop-up object. Show fills the labels,
 * keeps the action, sets whether Cancel shows and reveals the pop-up.
 */
using UnityEngine;

/// <summary>
/// The pop-up: a title, a message and an OK button, with Cancel where asked. OK closes it and runs the
/// action; Cancel closes it. Its buttons are back buttons, Cancel first.
/// </summary>
public class PopUpManager : MonoBehaviour {
    public enum PopUpButtons {
        Ok,
        OkAndCancel
    };

    private static PopUpManager instance;
    private UILabel title;
    private UILabel message;
    private GameObject cancelButton;
    private ButtonAction action;

    /// <summary>
    /// A destroyed pop-up tests false here, so the next call builds a fresh one.
    /// </summary>
    public static PopUpManager GetInstance(){
        if(!instance){
            GameObject popUp = new GameObject("PopUp");
            popUp.SetActive(false);
            instance = popUp.AddComponent<PopUpManager>();
            instance.title = AddChild(popUp, "Title").AddComponent<UILabel>();
            instance.message = AddChild(popUp, "Message").AddComponent<UILabel>();
            instance.cancelButton = AddButton(popUp, "Cancel", "OnCancel");
            AddButton(popUp, "OK", "OnOk");
        }
        return instance;
    }

    static GameObject AddChild(GameObject parent, string name){
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject AddButton(GameObject popUp, string name, string functionName){
        GameObject button = AddChild(popUp, name);
        button.tag = "BackButton";
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = popUp;
        message.functionName = functionName;
        return button;
    }

    public void Show(string title, string message){
        Show(title, message, PopUpButtons.Ok, null);
    }

    public void Show(string title, string message, PopUpButtons buttons, ButtonAction action){
        this.title.text = title;
        this.message.text = message;
        // A null action makes OK only close the pop-up, and a later Show replaces an action that
        // has not run yet.
        this.action = action;
        // This is set on every Show, so a Cancel shown by an earlier call is hidden again for Ok
        // alone.
        cancelButton.SetActive(buttons == PopUpButtons.OkAndCancel);
        gameObject.SetActive(true);
    }

    void OnOk(){
        // The pop-up is hidden before the action runs, so an action that calls Show again leaves
        // the new pop-up visible.
        gameObject.SetActive(false);
        if(action != null){
            action.Run();
        }
    }

    void OnCancel(){
        gameObject.SetActive(false);
    }
}
