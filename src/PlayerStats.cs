/*
 * Singleton holding the player's persistent counters: growth, water, the insect and weed spawn
 * counts, and an ad movie count. Awake keeps the first instance across scenes, destroys duplicates
 * and loads each value from ES2, creating missing keys as 0. GetGrowth adds the progress reported
 * by TimeTool to the three counters and moves the same amount, capped by the water left, from
 * water to growth. Start runs it once, then GrowthUpadate runs it every second and saves
 * everything. Other classes read and reset these public fields directly, as InsectSpawner does
 * with the insect count.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    //シングルトンでプレイヤーステータスを作る
    //植物などのゲーム進行度
    public int _plantGrowthPoint;
    /// <summary>
    /// 現在の水量
    /// </summary>
    public int _currentWater;
    /// <summary>
    /// １分単位のタイマー
    /// </summary>
    #region///参照用プロパティ・コンストラクター
    public int _insectSpawnCount;
    public int _weedSpawnCount;
    public int _adMovieCount;
    public int _maxWater;
    #endregion

    public int _waterRemainsTime;

    //タッチアクションの禁止
    public bool enableTouchAction = true;
    //経時変化での更新を許可するか
    public bool _isStatsUpdate = true;
    //チュートリアルは完了したか虫・水やりについて
    public bool _isTutorialComplete = true;
    //経時変化による成長度の変化を許可するか
    public bool _isGrowthUpdate = true;
    /// <summary>
    /// Cached instance, found once through FindObjectOfType and reused afterwards.
    /// </summary>
    static private PlayerStats _instancePlayerStats;

    static public PlayerStats InstancePlayerStats
    {
        get
        {
            if (_instancePlayerStats == null)
            {
                _instancePlayerStats = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
                if (_instancePlayerStats == null)
                {
                    Debug.LogError(typeof(PlayerStats) + "is nothing");
                }
            }
            return _instancePlayerStats;
        }
    }

    public void Awake()
    {
        // A second PlayerStats, such as one in a reloaded scene, does not match the cached
        // instance and destroys its whole GameObject.
        if(this != InstancePlayerStats)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);


        //成長度がセーブに保存されているか
        if (!ES2.Exists(DataKey.DATAKEY_INT_GROWTHPOINT))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_GROWTHPOINT);
            Debug.Log("育成度の初期化");
        }
        else
        {
            _plantGrowthPoint = ES2.Load<int>(DataKey.DATAKEY_INT_GROWTHPOINT);
        }
        Debug.Log("成長度ロード " + _plantGrowthPoint.ToString());

        //現在の水量を取得
        if (!ES2.Exists(DataKey.DATAKEY_INT_CURRENTWATER))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_CURRENTWATER);
            Debug.Log("水の現在値の初期化");
            _currentWater = 0;
        }
        else
        {
            _currentWater = ES2.Load<int>(DataKey.DATAKEY_INT_CURRENTWATER);
        }

        //雑草の生成を取得
        if (!ES2.Exists(DataKey.DATAKEY_INT_WEEDSPAWNCOUNT))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_WEEDSPAWNCOUNT);
            Debug.Log("雑草の生成カウント初期化");
            _weedSpawnCount = 0;
        }
        else
        {
            _weedSpawnCount = ES2.Load<int>(DataKey.DATAKEY_INT_WEEDSPAWNCOUNT);
        }

        //虫の生成カウントを取得
        if (!ES2.Exists(DataKey.DATAKEY_INT_INSECTSPAWNCOUNT))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_INSECTSPAWNCOUNT);
            Debug.Log("ムシの生成カウント初期化");
            _insectSpawnCount = 0;
        }
        else
        {
            _insectSpawnCount = ES2.Load<int>(DataKey.DATAKEY_INT_INSECTSPAWNCOUNT);
        }

        //広告からの測定回数を取得
        if (!ES2.Exists(DataKey.DATAKEY_INT_ADMOVIECOUNT))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_ADMOVIECOUNT);
            Debug.Log("動画広告のアクティブカウント初期化");
            _adMovieCount = 0;
        }
        else
        {
            _adMovieCount = ES2.Load<int>(DataKey.DATAKEY_INT_ADMOVIECOUNT);
        }     

        //チュートリアルの完了を取得
        if (ES2.Exists(DataKey.DATAKEY_BOOL_COMPLETE_TUTORIAL))
        {
            _isTutorialComplete = true;
        }
        else
        {
            _isTutorialComplete = false;
        }

    }
    
    void Start()
    {
        // Counts the progress TimeTool reports at start-up, then saves the time, growth and water
        // before the first one-second tick.
        GetGrowth(true);
        //時間表示の更新
        ES2.Save(TimeTool.getNowUnixTime(), DataKey.DATAKEY_INT_LASTUNIXTIME);
        ES2.Save(_plantGrowthPoint, DataKey.DATAKEY_INT_GROWTHPOINT);
        ES2.Save(_currentWater, DataKey.DATAKEY_INT_CURRENTWATER);
        Invoke(nameof(GrowthUpadate), 1f);
    }


    void GetGrowth(bool IsStartSetting)
    {
        //起動時と自動更新を行う

        if (_isStatsUpdate && _isTutorialComplete)
        {
            //チュートリアルも完成で、経時変化も起きている場合に自動加算
            int timeGage = TimeTool.getTimeProgress();
            _insectSpawnCount += timeGage;
            //最大値制限
            _insectSpawnCount = Mathf.Clamp(_insectSpawnCount, 0, 999999999);
            _weedSpawnCount += timeGage;
            _weedSpawnCount = Mathf.Clamp(_weedSpawnCount, 0, 999999999);
            _adMovieCount += timeGage;
            _adMovieCount = Mathf.Clamp(_adMovieCount, 0, 999999999);

            //成長度と水量
            timeGage = Mathf.Clamp(timeGage, 0, _currentWater);
            _currentWater -= timeGage;

            // With _isGrowthUpdate false, water is still drained but no growth is added.
            if (_isGrowthUpdate)
            {
                _plantGrowthPoint += timeGage;
            }
        }
    }

    /// <summary>
    /// ポイントを追加する
    /// </summary>
    /// <param name="Point">入るポイント量</param>
    public void AddPoint(int Point)
    {
        //ポイントが保存されているか
        int currentPoint = 0;
        //nullはダメよっていうガード
        if (!ES2.Exists(DataKey.DATAKEY_INT_POINT))
        {
            ES2.Save(0, DataKey.DATAKEY_INT_POINT);
            currentPoint = 0;        
        }
        else
        {
            currentPoint = ES2.Load<int>(DataKey.DATAKEY_INT_POINT);
        }

        currentPoint += Point;
        ES2.Save(currentPoint, DataKey.DATAKEY_INT_POINT);
    }


    /// <summary>
    /// Reschedules itself every second with Invoke and saves every counter each time, so a restart
    /// resumes from at most about one second earlier.
    /// </summary>
    void GrowthUpadate()
    {
        GetGrowth(false);
        //時間表示の更新
        ES2.Save(TimeTool.getNowUnixTime(), DataKey.DATAKEY_INT_LASTUNIXTIME);
        ES2.Save(_plantGrowthPoint, DataKey.DATAKEY_INT_GROWTHPOINT);
        ES2.Save(_currentWater, DataKey.DATAKEY_INT_CURRENTWATER);
        //前方にGetしている・ステータスの保存も一秒ごとに行う
        ES2.Save(_insectSpawnCount, DataKey.DATAKEY_INT_INSECTSPAWNCOUNT);
        ES2.Save(_weedSpawnCount, DataKey.DATAKEY_INT_WEEDSPAWNCOUNT);
        ES2.Save(_adMovieCount, DataKey.DATAKEY_INT_ADMOVIECOUNT);

        Invoke(nameof(GrowthUpadate), 1f);
    }

    /// <summary>
    /// On pause only the time is saved; on resume the paused interval is counted once through
    /// GetGrowth.
    /// </summary>
    void OnApplicationPause(bool IsPause)
    {
       //ポーズ前に現在時刻を保存する
        if (IsPause)
        {
            ES2.Save(TimeTool.getNowUnixTime(), DataKey.DATAKEY_INT_LASTUNIXTIME);
        }
        else
        {
            GetGrowth(false);
            // The time counted here is saved so the next GrowthUpadate doesn't count it again.
            ES2.Save(TimeTool.getNowUnixTime(), DataKey.DATAKEY_INT_LASTUNIXTIME);
        }
    }
}
