/*
 * Drives one wandering insect. On Start it randomizes its idle animation phase, finds the collider
 * tagged AirSpace and chains DOTween jumps to random points inside that collider's bounds, each
 * jump's completion starting the next. Every frame until it is caught, it tests whether a click or
 * touch lands on its own collider. A hit adds its points to the ES2-saved total, marks its ID as
 * caught, plays particle and number effects, updates the point text and sends it jumping off
 * screen to be destroyed. It then removes its ID from InsectSpawner's list and can finish the
 * insect tutorial when that list is empty.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InsectCtrl : MonoBehaviour
{
    //虫のID番号
    [SerializeField] public int _idNum;
    //獲得できるポイント
    [SerializeField] public int _point;
    /// <summary>
    /// Only colliders on these layers are tested by the tap overlap, and the hit must resolve to
    /// this insect's own transform to count.
    /// </summary>
    [SerializeField] LayerMask _myLayerMask;
    //飛び跳ねる力、ジャンプ回数、タメや滞空の長さ
    [SerializeField] float _junpIntensity;
    /// <summary>
    /// _moveJumpNum is the number of hops per move; _moveDuration is the base seconds of each move,
    /// which StartMove varies by ±10%.
    /// </summary>
    [SerializeField] int _moveJumpNum;
    [SerializeField] float _moveDuration;
    //動かない演出を入れるか
    [SerializeField] bool _isWaitMove;
    //移動のイージング
    [SerializeField] Ease _easeType;
    //獲得時の数字演出
    [SerializeField] GameObject _getPointUI;
    //捕獲時のパーティクル演出
    [SerializeField] GameObject _pointGetParticle;

    //移動可能範囲となるコライダー
    Collider2D _myAirSpace;
    //シーケンス
    Sequence _myTweenSequence;

    //捕獲状態か
    [HideInInspector] public bool _touched;
    //移動先の判定
    Vector3 GoalPosition = new Vector3(0f, 0f, 0f);

    void Start()
    {
        // Replaying the current state at a random normalized time between 0 and 1 keeps insects
        // that share an animation out of step.
        var fullPathHash = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash;
        //アニメーションの初期化
        GetComponent<Animator>().Play(fullPathHash, 0, Random.value);
        _myTweenSequence = DOTween.Sequence();
        _myAirSpace = GameObject.FindGameObjectWithTag("AirSpace").GetComponent<Collider2D>();
        StartMove();
    }

    private void Update()
    {
        // _touched is set on capture, so a caught insect stops testing taps while it flies away.
        if (!_touched)
        {
            TouchAction();
        }
    }

    //移動演出
    private void StartMove()
    {
        //移動先を設定
        SetMovePosition();
        // Each move gets a fresh sequence, and its OnComplete calls StartMove again, so wandering
        // loops until the sequence is killed on capture.
        _myTweenSequence = DOTween.Sequence();
        //移動終了地点でもう一度スタート
        float moveTimer = Random.Range(_moveDuration * 0.9f, _moveDuration * 1.1f);
        _myTweenSequence.Append(transform.DOJump(GoalPosition, _junpIntensity, _moveJumpNum, moveTimer, false)
            .SetEase(_easeType).OnComplete(() =>
            {
                StartMove();
            }));
        // Facing follows the target's x. Moving right rotates 180° about Y, moving left resets to
        // 0, and an equal x (the wait case) keeps the previous facing.
        if (GoalPosition.x > transform.position.x)
        {
            transform.localEulerAngles = Vector3.up * 180f;
        }
        else if (GoalPosition.x < transform.position.x)
        {
            transform.localEulerAngles = Vector3.up * 0f;
        }
    }

    private void TouchAction()
    {
        // An active touch passes on every frame it is held, while the mouse passes only on the
        // frame of the press.
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
        {
            if (PlayerStats.InstancePlayerStats.enableTouchAction)
            {
                // The mouse position is the default; if a touch exists, the first touch replaces
                // it.
                Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                if (Input.touchCount > 0)
                {
                    tapPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                }

                Collider2D touchedObj = Physics2D.OverlapPoint(tapPoint,_myLayerMask);

                if (touchedObj)
                {
                    // OverlapPoint returns a single collider, so only the insect that owns it
                    // handles the tap and the others ignore it.
                    if (touchedObj.transform == this.transform)
                    {
                        Debug.Log("虫にタッチ");
                        //nullはダメよっていうガード
                        int currentPoint;
                        if (!ES2.Exists(DataKey.DATAKEY_INT_POINT))
                        {
                            ES2.Save(0, DataKey.DATAKEY_INT_POINT);
                            currentPoint = 0;
                        }
                        else
                        {
                            currentPoint = ES2.Load<int>(DataKey.DATAKEY_INT_POINT);
                        }
                        //はじめて捕まえた場合はかんそうにNoticeマーク
                        if(!ES2.Exists(DataKey.DATAKEY_BOOL_INSECTS_ + _idNum))
                        {
                            if(!ES2.Exists(DataKey.DATAKEY_INT_GALLERYNOTICE))
                            {
                                ES2.Save(1, DataKey.DATAKEY_INT_GALLERYNOTICE);
                            }
                            else
                            {
                                int tmp = ES2.Load<int>(DataKey.DATAKEY_INT_GALLERYNOTICE);
                                tmp++;
                                ES2.Save(tmp, DataKey.DATAKEY_INT_GALLERYNOTICE);
                            }
                            FindObjectOfType<MainUICtrl>().ActivateMainNotice(true);
                        }
                        //獲得フラグリストに入れる
                        ES2.Save(true, DataKey.DATAKEY_BOOL_INSECTS_ + _idNum);

                        // The clamp keeps the total between 0 and 999999999; e.g. 999999990 plus
                        // 20 is saved as 999999999.
                        currentPoint += _point;
                        //最後にキャップ
                        currentPoint = Mathf.Clamp(currentPoint, 0, 999999999);
                        //ポイント保存
                        ES2.Save(currentPoint, DataKey.DATAKEY_INT_POINT);
                        //獲得パーティクル生成
                        Instantiate(_pointGetParticle, transform.position, Quaternion.identity);
                        //獲得したポイントを表示
                        GameObject PointEffect = Instantiate(_getPointUI, transform.position, Quaternion.identity
                            ,GameObject.Find("Canvas_UI").transform);
                        PointEffect.GetComponentInChildren<Text>().text = _point.ToString();
                        // The number popup punches its scale by 0.25 over 1.5 seconds and destroys
                        // itself when the punch completes.
                        PointEffect.transform.DOPunchScale(Vector3.one * 0.25f, 1.5f, 5,1f).
                            SetEase(Ease.OutBounce).OnComplete(() => Destroy(PointEffect));
                        //UIのポイント加算
                        PointGetEffect TextObject = GameObject.FindGameObjectWithTag("PointText").GetComponent<PointGetEffect>();
                        // PointGetAction receives the new total, not the points just gained.
                        TextObject.PointGetAction(currentPoint);

                        _touched = true;

                        // The wander sequence is killed first so that its OnComplete cannot call
                        // StartMove and override the escape jump.
                        _myTweenSequence.Kill();
                        _myTweenSequence = DOTween.Sequence();
                        //元いた場所とは逆方向に飛んで帰っていく
                        if (this.transform.position.x < 0)
                        {
                            GoalPosition = this.transform.position;
                            GoalPosition.x = 5;
                            transform.localEulerAngles = Vector3.up * 180f;
                        }
                        else
                        {
                            GoalPosition = this.transform.position;
                            GoalPosition.x = -5;
                            transform.localEulerAngles = Vector3.up * 0f;
                        }

                        _myTweenSequence.Append(transform.DOJump(GoalPosition, _junpIntensity, _moveJumpNum, _moveDuration, false)
                            .SetEase(_easeType).OnComplete(() => Destroy(this.gameObject)));
                        //管理スクリプトから排除
                        var Spawner = FindObjectOfType<InsectSpawner>();
                        // RemoveInsect drops one matching ID from the spawner's list and saves it,
                        // so this insect is not re-created on the next load.
                        Spawner.RemoveInsect(_idNum);

                        //初めての捕獲状態かの判定
                        if(Spawner._spawnedInsects.Count <= 0)
                        {
                            if (!ES2.Exists(DataKey.DATAKEY_BOOL_COMPLETE_INSECTTUTORIAL))
                            {
                                FindObjectOfType<TutorialCtrl>().CompleteInsectTutorial();
                            }
                        }
                    }
                }
            }
        }  
    }

    private void SetMovePosition()
    {
        // Picks a uniform point in the rectangle of the AirSpace bounds, which can fall outside a
        // collider that is not rectangular. z stays the insect's own.
        if(_myAirSpace != null)
        {
            GoalPosition.x = Random.Range(_myAirSpace.bounds.min.x, _myAirSpace.bounds.max.x);
            GoalPosition.y = Random.Range(_myAirSpace.bounds.min.y, _myAirSpace.bounds.max.y);
            GoalPosition.z = this.transform.position.z;
        }

        // With _isWaitMove, a 30% chance sets the target to the current position, so the next jump
        // ends where it starts.
        if (_isWaitMove)
        {
            if(Random.value < 0.3f)
            {
                GoalPosition = this.transform.position;
            }
        }
    }
}
