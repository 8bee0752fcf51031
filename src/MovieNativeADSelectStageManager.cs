/*
 * Manages one persistent movie native ad through an Adfurikun utility found by object name. The
 * singleton instance initializes the utility once, passes it this game object and starts a load.
 * Results arrive in MovieNativeAdViewCallback, where a successful load places the view in a
 * 640x1136 reference layout and plays it, unless hideMovieNative ran during the load. The utility
 * reference and isInit are static and shared by all instances, while the loading and hide flags
 * belong to each instance.
 */
using UnityEngine;
using System.Collections;

public class MovieNativeADSelectStageManager : SingletonMonoBehaviour<MovieNativeADSelectStageManager>
{

    static AdfurikunMovieNativeAdViewUtility adMovieNativeUtil = null;
    static bool isInit;
    bool _isLoading;
    bool _isHide;

    public void Awake()
    {

        if (adMovieNativeUtil == null)
        {
            adMovieNativeUtil = GameObject.Find("AdfurikunMovieNativeAdViewUtility").GetComponent<AdfurikunMovieNativeAdViewUtility>();
        }

        // Duplicates stop here after caching the utility, so only Instance persists and starts a
        // load.
        if (this != SingletonMonoBehaviour<MovieNativeADSelectStageManager>.Instance)
        {
            return;
        }

        // ゲームオブジェクトを破壊しないようにする
        DontDestroyOnLoad(this.gameObject);

        startNativeMovieAd();
    }

    public void startNativeMovieAd()
    {
        // Setup runs once because isInit is static; later calls only start another load and reset
        // the flags.
        if (!isInit)
        {
            Debug.Log("Native Init");
            if (adMovieNativeUtil == null)
            {
                adMovieNativeUtil = GameObject.Find("AdfurikunMovieNativeAdViewUtility").GetComponent<AdfurikunMovieNativeAdViewUtility>();
            }

            adMovieNativeUtil.initializeMovieNativeAdView();
            adMovieNativeUtil.setMovieNativeAdViewSrcObject(this.gameObject);
            isInit = true;
        }

        adMovieNativeUtil.loadMovieNativeAdView();
        _isHide = false;
        _isLoading = true;
    }

    public void hideMovieNative()
    {
        adMovieNativeUtil.hideMovieNativeAdView();
        if (_isLoading)
        {
            // A hide during loading is recorded so that the AD_LOAD callback skips displaying the
            // ad.
            _isHide = true;
        }
    }

    void setNativeMovieAD()
    {
        // E.g. 1080x1920: scaleX is 1.6875 and scaleY is about 1.69, so scale is 1.6875. The
        // height leftover 1920 - 1917 = 3 is split, which gives the ad a rect of 135, 423.375, 810
        // by 455.625.
        float scaleX = (float)Screen.width / 640;
        float scaleY = (float)Screen.height / 1136;
        float scale = 0;
        if (scaleX < scaleY)
        {
            scale = scaleX;
        }
        else
        {
            scale = scaleY;
        }

        float offset;
        // The leftover goes to the axis with the larger scale, and half of it shifts that
        // coordinate to center the reference frame.
        if (scaleX > scaleY)
        {
            offset = Screen.width - (640 * scaleY);
            adMovieNativeUtil.setMovieNativeAdView(80 * scale + (offset / 2), 250 * scale, 480 * scale, 270 * scale);
        }
        else
        {
            offset = Screen.height - (1136 * scaleX);
            adMovieNativeUtil.setMovieNativeAdView(80 * scale, 250 * scale + (offset / 2), 480 * scale, 270 * scale);
        }

        adMovieNativeUtil.playMovieNativeAdView();
    }

    public void resetNativeMovieAD()
    {
        float scaleX = (float)Screen.width / 640;
        float scaleY = (float)Screen.height / 1136;
        float scale = 0;
        if (scaleX < scaleY)
        {
            scale = scaleX;
        }
        else
        {
            scale = scaleY;
        }

        float offset;
        if (scaleX > scaleY)
        {
            offset = Screen.width - (640 * scaleY);
            adMovieNativeUtil.setMovieNativeAdView(80 * scale + (offset / 2), 250 * scale, 480 * scale, 270 * scale);
        }
        else
        {
            offset = Screen.height - (1136 * scaleX);
            adMovieNativeUtil.setMovieNativeAdView(80 * scale, 250 * scale + (offset / 2), 480 * scale, 270 * scale);
        }
        
        adMovieNativeUtil.playMovieNativeAdView();
    }

    void Update()
    {
        // Sets isInit and passes this object without calling initializeMovieNativeAdView, so a
        // later startNativeMovieAd skips that call.
        if (!isInit)
        {
            isInit = true;
            adMovieNativeUtil.setMovieNativeAdViewSrcObject(this.gameObject);
        }
    }

    void OnDestroy()
    {
        // A duplicate leaves the shared utility to the kept instance.
        if (this != SingletonMonoBehaviour<MovieNativeADSelectStageManager>.Instance)
        {
            return;
        }
        adMovieNativeUtil.disposeResource();
    }

    void MovieNativeAdViewCallback(System.Collections.ArrayList vars)
    {
        // vars carries the status, app id and message in that order.
        int status = (int)vars[0];
        string appid = (string)vars[1];
        string message = (string)vars[2];

        switch ((AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus)status)
        {
            case AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus.AD_LOAD:
                // 再生OK
                Debug.Log("Native Load Success");
                _isLoading = false;
                if(!_isHide)
                {
                    setNativeMovieAD();
                }
                break;
            case AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus.AD_LOAD_ERROR:
                Debug.Log("Native LoadError+" + message);
                break;
            default:
                Debug.Log("Native other State");
                // Other statuses start a new load without changing _isLoading or _isHide.
                adMovieNativeUtil.loadMovieNativeAdView();
                break;
        }
    }
}
