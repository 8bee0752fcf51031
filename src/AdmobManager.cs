using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    public string _iosAppId;
    public string _iosBannerUnitId;
    public string _androidAppId;
    public string _androidBannerUnitId;

    private BannerView _bannerView;
    public static AdmobManager Instance;
    public void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            string appId = _androidAppId;
#if UNITY_IOS
  appId = _iosAppId;
#endif
            MobileAds.Initialize(appId);
            requestBanner();
        }
    }

    void Update()
    {
        if (Input.GetKey("escape"))
        {
            Application.Quit();
            return;
        }
    }

    void OnDestroy()
    {
        Debug.Log("AdMob OnDestroy banner:" + _bannerView);

        if (_bannerView != null)
        {
            _bannerView.Destroy();
            _bannerView = null;
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("AdMobバック banner:" + _bannerView);
        }
        else
        {
            Debug.Log("AdMob復帰 banner:" + _bannerView);
            if (_bannerView == null)
            {
                requestBanner();
            }
        }
    }

    void requestBanner()
    {
        if (_bannerView != null)
        {
            return;
        }

        Debug.Log("AdMobリクエスト　バナー");

        string adUnitId = _androidBannerUnitId;
#if UNITY_IOS
        adUnitId = _iosBannerUnitId;
#endif

        _bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        _bannerView.LoadAd(request);

        _bannerView.OnAdLoaded += this.HandleBannerLoaded;
        _bannerView.OnAdFailedToLoad += this.HandleBannerFailedToLoad;
    }

    public static bool isIPad
    {
        get { return SystemInfo.deviceModel.Contains("iPad"); }
    }

    public void requestAdMobBanner()
    {
        if (_bannerView != null)
        {
            _bannerView.Destroy();
            _bannerView = null;
        }

        requestBanner();
    }

    void HandleBannerLoaded(object sender, EventArgs args)
    {
        Debug.Log("AdMob バナーLoaded");
        StartCoroutine(setBannerBottom());
    }

    void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdMob バナーFailedToLoad" + args.Message);

        if (_bannerView != null)
        {
            _bannerView.Destroy();
            _bannerView = null;
        }
    }

    IEnumerator setBannerBottom()
    {
        yield return new WaitForSeconds(1);
        _bannerView.SetPosition(AdPosition.Bottom);
    }

}
