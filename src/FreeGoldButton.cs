/*
 * Offers gold for watching a reward video. Each Free Gold method stores a fresh ButtonAction,
 * pointed at ShowVideo, in the shared static actionOK. It then shows an OK/Cancel popup whose
 * message carries Constants.VUNGLE_GOLD_REWARD. The two methods differ only in the target: one
 * uses a scene object found by name, the other this object itself.
 */
using UnityEngine;
using System.Collections;

public class FreeGoldButton : MonoBehaviour {

    public static ButtonAction actionOK;

	public FreeGoldButton() {
	}
	
	public void FreeGold(){
	}

    public void FreeGoldVungle()
    {
        actionOK = new ButtonAction();
        actionOK.Init(GameObject.Find("ButtonFreeGoldVungle"), "ShowVideo");

        string message = string.Format(Localization.instance.Get("STR_MAT_WATCH_VIDEO_QUESTION"), Constants.VUNGLE_GOLD_REWARD);

        PopUpManager.GetInstance().Show(Localization.instance.Get("STR_MAT_WATCH_VIDEO_TITLE"), message, PopUpManager.PopUpButtons.OkAndCancel, actionOK);
    }

    public void FreeGoldVungleInGame()
    {
        actionOK = new ButtonAction();
        actionOK.Init(gameObject, "ShowVideo");

        string message = string.Format(Localization.instance.Get("STR_MAT_WATCH_VIDEO_QUESTION"), Constants.VUNGLE_GOLD_REWARD);

        PopUpManager.GetInstance().Show(Localization.instance.Get("STR_MAT_WATCH_VIDEO_TITLE"), message, PopUpManager.PopUpButtons.OkAndCancel, actionOK);
    }

    public IEnumerator ShowVideo()
    {
        AdsManager.DisplayRewardVideo();
        yield return null;
    }
}
