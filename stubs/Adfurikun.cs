// Plain stand-ins for the Adfurikun video ad SDK: no video is fetched or played. Each prints what
// the user would see and answers through the callbacks the game sets.
using System;
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public string appId = "";
    public Action<string> onPrepareSuccess;
    public Action<string, string> onStartPlaying;
    public Action<string, string> onFinishPlaying;
    public Action<string, string> onFailedPlaying;
    public Action<string, string> onCloseAd;
    bool prepared;

    // Ready once started.
    void Start()
    {
        prepared = true;
        onPrepareSuccess?.Invoke(appId);
    }

    public bool isPreparedMovieReward() => prepared;

    public void playMovieReward()
    {
        Debug.Log("[ads] reward video plays");
        onStartPlaying?.Invoke(appId, "stand-in");
        onFinishPlaying?.Invoke(appId, "stand-in");
        onCloseAd?.Invoke(appId, "stand-in");
    }
}

public class AdfurikunMovieInterstitialUtility : MonoBehaviour
{
    public static AdfurikunMovieInterstitialUtility instance;

    void Awake()
    {
        instance = this;
    }

    public void playMovieInterstitial() => Debug.Log("[ads] interstitial video plays");
}

public class AdfurikunMovieNativeAdViewUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { AD_LOAD, AD_LOAD_ERROR }

    public string appId = "";
    GameObject source;
    Rect frame;

    public void initializeMovieNativeAdView() => Debug.Log("[ads] native ad initialized");

    public void setMovieNativeAdViewSrcObject(GameObject src)
    {
        source = src;
    }

    // Answers on a later frame by sending MovieNativeAdViewCallback to the source object.
    public void loadMovieNativeAdView()
    {
        Debug.Log("[ads] native ad loading");
        var to = source;
        Host.EachFrame(() =>
        {
            if (to) to.SendMessage("MovieNativeAdViewCallback", new ArrayList { (int)ADF_MovieStatus.AD_LOAD, appId, "loaded" });
            return false;
        });
    }

    public void setMovieNativeAdView(float x, float y, float width, float height)
    {
        frame = new Rect(x, y, width, height);
    }

    public void playMovieNativeAdView() => Debug.Log("[ads] native ad plays in " + frame);

    public void hideMovieNativeAdView() => Debug.Log("[ads] native ad hidden");

    public void disposeResource() => Debug.Log("[ads] native ad disposed");
}
