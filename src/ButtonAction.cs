using UnityEngine;

/// <summary>
/// A method to send to a target object, such as a pop-up's OK.
/// </summary>
public class ButtonAction {
    public GameObject target;
    public string method;

    public ButtonAction(){
    }

    public ButtonAction(GameObject target, string method){
        Init(target, method);
    }

    public void Init(GameObject target, string method){
        this.target = target;
        this.method = method;
    }

    public void Run(){
        target.SendMessage(method);
    }
}
