// A plain stand-in for the Heyzap ad service: it shows no ads, it logs each call and reports to the
// display listeners as the service does. A shown ad plays until the next frame.
using UnityEngine;

namespace Heyzap {
    public delegate void AdDisplayListener(string adEvent, string tag);

    public static class HeyzapAds {
        public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1;

        // The stand-in's own: with no network, a fetch loads no ad.
        public static bool offline;

        public static void start(string publisherId, int flags){
            Debug.Log("HeyzapAds.start " + publisherId + " " + flags);
        }
    }

    public class HZShowOptions {
        public string Tag;
    }

    public class HZAd<T> {
        protected static AdDisplayListener listener;
        static System.Collections.Generic.HashSet<string> fetched = new System.Collections.Generic.HashSet<string>();

        public static void Fetch(string tag){
            Debug.Log(typeof(T).Name + ".Fetch " + tag);
            if(!HeyzapAds.offline){
                fetched.Add(tag);
            }
        }

        // A fetched ad is shown once; a tag with no fetched ad fails.
        public static void ShowWithOptions(HZShowOptions options){
            string tag = options.Tag;
            Debug.Log(typeof(T).Name + ".ShowWithOptions " + tag);
            if(!fetched.Remove(tag)){
                listener("failed", tag);
                return;
            }
            listener("show", tag);
            listener("audio_starting", tag);
            new GameObject("Ad " + tag).AddComponent<AdOnScreen>().close = () => {
                listener("audio_finished", tag);
                if(typeof(T) == typeof(HZIncentivizedAd)){
                    listener("incentivized_result_complete", tag);
                }
            };
        }
    }

    public class HZVideoAd : HZAd<HZVideoAd> {
        public static void setDisplayListener(AdDisplayListener displayListener){
            Debug.Log("HZVideoAd.setDisplayListener");
            listener = displayListener;
        }
    }

    public class HZInterstitialAd : HZAd<HZInterstitialAd> {
        public static void setDisplayListener(AdDisplayListener displayListener){
            Debug.Log("HZInterstitialAd.setDisplayListener");
            listener = displayListener;
        }
    }

    public class HZIncentivizedAd : HZAd<HZIncentivizedAd> {
        public static void SetDisplayListener(AdDisplayListener displayListener){
            Debug.Log("HZIncentivizedAd.SetDisplayListener");
            listener = displayListener;
        }
    }

    class AdOnScreen : MonoBehaviour {
        public System.Action close;

        void Update(){
            Destroy(gameObject);
            close();
        }
    }
}
