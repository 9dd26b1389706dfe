// A small working replacement for the NGUI interface kit's classes that the scripts use.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text;
}

public class UISprite : MonoBehaviour {
    public string spriteName;
}

public class UIButton : MonoBehaviour {
}

// Sends functionName to target when the button is tapped.
public class UIButtonMessage : MonoBehaviour {
    public GameObject target;
    public string functionName;

    void OnClick(){
        Send();
    }

    void Send(){
        target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}

// Moves tweenFactor from 0 (start) to 1 (end) over duration, or back.
public class UITweener : MonoBehaviour {
    public float duration = 0.1f;
    public float tweenFactor;
    float direction;

    public void Play(){
        direction = 1;
    }

    public void PlayReverse(){
        direction = -1;
    }

    void Update(){
        tweenFactor = System.Math.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0, 1);
    }
}

// Texts by key from the language file that PlayerPrefs "Language" names (lines of `KEY = text`).
public class Localization {
    public static readonly Localization instance = new Localization();
    string language;
    Dictionary<string, string> texts;

    public string Get(string key){
        string wanted = PlayerPrefs.GetString("Language", "English");
        if(wanted != language){
            language = wanted;
            texts = new Dictionary<string, string>();
            StreamReader file = new StreamReader(typeof(Localization).Assembly.GetManifestResourceStream(language));
            for(string line = file.ReadLine(); line != null; line = file.ReadLine()){
                int split = line.IndexOf(" = ");
                if(split > 0){
                    texts[line.Substring(0, split)] = line.Substring(split + 3);
                }
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
