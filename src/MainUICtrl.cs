/*
 * Runs the main screen UI: gallery notice marks, the water gauge, the menu button and the watering
 * sequence. Update fills the gauge from PlayerStats' water ratio unless watering has paused it.
 * Watering runs as a chain. WaterButtonClick punches the button and this object. SupplyWater
 * spawns the can and mark, fills the water and tweens the gauge to full. CompleteWatering either
 * sets growth to 1 during the tutorial or shows a completion canvas. DestroyWateringFinishCanvas
 * then removes that canvas and plays an interstitial movie.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainUICtrl : MonoBehaviour
{
    public GameManager _myGameManager;
    //ゲージ
    public Image _waterGauge;
    //メニューボタン
    public GameObject _menuPanel;
    //メニュー表示時の黒影
    public GameObject _menuObstract;
    //アイテム
    public GameObject _wateringCan;
    public GameObject _waterMark;
    [SerializeField] GameObject _wateringCompleteCanvas;

    //蝶
    public GameObject _butterfly;
    //ポイントUI
    public Text _pointText;

    //！マーク
    [SerializeField] GameObject _gallaryNotice;
    [SerializeField] GameObject _mainNotice;

    //水やり完了演出
    GameObject _wateringCompleteObject;

    //水量表示ゲージを更新するか
    bool _isUpdateGauge = true;

   
    void Start()
    {
        if (_myGameManager == null)
        {
            _myGameManager = FindObjectOfType<GameManager>();
        }
        

        //起動時にギャラリーの未読数を確認してマークをだすか決める
        if (!ES2.Exists(DataKey.DATAKEY_INT_GALLERYNOTICE))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_GALLERYNOTICE);
        }
        else
        {
            Debug.Log("ギャラリー未読数" + ES2.Load<int>(DataKey.DATAKEY_INT_GALLERYNOTICE));
            if (ES2.Load<int>(DataKey.DATAKEY_INT_GALLERYNOTICE) > 0)
            {
                _gallaryNotice.SetActive(true);
                _mainNotice.SetActive(true);
            }
            else
            {
                _gallaryNotice.SetActive(false);
                _mainNotice.SetActive(false);
            }
        }
    }

    void Update()
    {
        if(_waterGauge != null)
        {
            if (_isUpdateGauge)
            {
                // The cast to float makes 30 of 100 water give 0.3 rather than the integer result
                // 0.
                _waterGauge.fillAmount = (float)PlayerStats.InstancePlayerStats._currentWater / PlayerStats.InstancePlayerStats._maxWater;
            }
            
        }
    }

    /// <summary>
    /// Shows or hides the main and gallery marks together; InsectCtrl calls this with true on a
    /// first capture.
    /// </summary>
    public void ActivateMainNotice(bool active)
    {
        _mainNotice.SetActive(active);
        _gallaryNotice.SetActive(active);
    }  

    /// <summary>
    /// Scale is reset before and after each punch, so repeated taps leave the button and panel at
    /// scale 1.
    /// </summary>
    public void OpenMenuClick(Transform targetTransform)
    {
        targetTransform.localScale = Vector3.one;
        targetTransform.DOPunchScale(Vector3.one * 0.2f, 0.15f, 10, 1f).OnComplete(() =>
        {
            targetTransform.localScale = Vector3.one;
        });
        _menuPanel.SetActive(true);
        _menuPanel.transform.localScale = Vector3.one;
        _menuPanel.transform.DOPunchScale(Vector3.one * 0.1f, 0.3f, 10, 1f).OnComplete(() =>
        {
            _menuPanel.transform.localScale = Vector3.one;
        });
        _pointText.color = Color.white;
    }

    public void WaterButtonClick(Transform targetTransform)
    {
        targetTransform.localScale = Vector3.one;
        targetTransform.DOPunchScale(Vector3.one * 0.2f, 0.3f, 10, 1f).OnComplete(() =>
        {
            targetTransform.localScale = Vector3.one;
        });     

        // Stopping the per-frame fill keeps Update from overwriting the DOFillAmount tween that
        // SupplyWater starts.
        ToggleGaugeUpdate(false);
        
        transform.DOPunchScale(Vector3.one * 0.2f, 0.15f, 10, 1f).OnComplete(() =>
        {
            SupplyWater();
        });      
    }

    void SupplyWater()
    {
        transform.localScale = Vector3.one;
        Debug.Log("水をあげた");
        // While this is false, GetGrowth counts no time, so water, growth and spawn counters do
        // not change during the watering show.
        PlayerStats.InstancePlayerStats._isStatsUpdate = false;
        //アイテム表示開始
        GameObject DestroyCan = Instantiate(_wateringCan);
        // The watering can object is destroyed after 6 seconds, just before the 6.5-second gauge
        // fill ends.
        Destroy(DestroyCan, 6f);
        Instantiate(_waterMark);
        //鉢の画像も変更する
        if (FindObjectOfType<PotCtrl>())
        {
            PotCtrl _potCtrl = FindObjectOfType<PotCtrl>();
            _potCtrl.ActivateWaterMark();
        }
        //水量満タン
        PlayerStats.InstancePlayerStats._currentWater = PlayerStats.InstancePlayerStats._maxWater;
        _waterGauge.DOFillAmount(1f, 6.5f).OnComplete(()=> CompleteWatering());
    }
    void CompleteWatering()
    {
        _menuObstract.SetActive(false);
        //水やり完了とともにゲージの表示を再開させる
        ToggleGaugeUpdate(true);
        //最終取得時間を設定
        ES2.Save(TimeTool.getNowUnixTime(), DataKey.DATAKEY_INT_LASTUNIXTIME);
        //重複取得を防ぐ
        PlayerStats.InstancePlayerStats._isStatsUpdate = true;

        //演出の前にチュートリアルフラグ確認して成長度を自動で加算
        if (!ES2.Exists(DataKey.DATAKEY_BOOL_COMPLETE_TUTORIAL))
        {
            PlayerStats.InstancePlayerStats._plantGrowthPoint = 1;
            ES2.Save(1, DataKey.DATAKEY_INT_GROWTHPOINT);
        }
        else
        {
            _wateringCompleteObject = Instantiate(_wateringCompleteCanvas);
            var Complete = _wateringCompleteObject.GetComponentInChildren<ButtonAction>();
            Complete.ButtonTweenAction(Complete.transform);

            //終了演出として水完了の文字を出す
            Invoke(nameof(DestroyWateringFinishCanvas),1.5f);
        }
    }

    void DestroyWateringFinishCanvas()
    {
        Destroy(_wateringCompleteObject);
        //ここに広告の仕込みをもろもろ
        AdfurikunMovieInterstitialUtility.instance.playMovieInterstitial();
    }

    void ToggleGaugeUpdate(bool active)
    {
        _isUpdateGauge = active;
    }
}
