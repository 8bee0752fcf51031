/*
 * Forwards show and hide requests to the MovieNativeADSelectStageManager on the object named
 * NativeAdManager, looking it up by name on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeAdSetting : MonoBehaviour
{
    public void showNativeMovieAd()
    {
        MovieNativeADSelectStageManager adManager
            = GameObject.Find("NativeAdManager").GetComponent<MovieNativeADSelectStageManager>();
        adManager.startNativeMovieAd();
    }

    public void hideNativeMovieAd()
    {
        MovieNativeADSelectStageManager adManager
            = GameObject.Find("NativeAdManager").GetComponent<MovieNativeADSelectStageManager>();
        adManager.hideMovieNative();
    }
}
