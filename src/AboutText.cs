/*
 * Fills this object's UILabel once, on first enable, with the localized about text formatted with
 * a version and build tag.
 */
using UnityEngine;

public class AboutText : MonoBehaviour {
    bool m_initialized;
    
    void OnEnable(){
        if(m_initialized){
            return;
        }
        
        m_initialized = true;
        
        GetComponent<UILabel>().text = string.Format(Localization.instance.Get("STR_ABOUT_TEXT"), "1.8.9", "(F)") ;
    }
}
