/*
 * Makes a plant sway when tapped. Each frame while idle, it tests whether a click or touch hits
 * this object's collider on the given layers. On a hit it switches the root bone's SpringBone to
 * animated mode and shakes the root rotation for 0.3 seconds. When the shake completes, it
 * restores the SpringBone and accepts taps again.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class PlantTouchAction : MonoBehaviour
{
    //タッチをとらえたときに植物の根本の関節を指定
    [SerializeField] Transform _rootBone;
    //アクションの強さ
    [SerializeField] float actionStrength;
    //揺れているときにほかのアクションを受けつけないようにするよう
    bool _acceptAction = true;
    //タップをとらえるキャンバスレイヤー
    [SerializeField] LayerMask _myLayerMask;

    private void Update()
    {
        if (_acceptAction)
        {
            TouchAction();
        }
    }

    private void TouchAction()
    {
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
        {
            if (PlayerStats.InstancePlayerStats.enableTouchAction)
            {
                // As in InsectCtrl, the mouse position is the default and the first active touch
                // replaces it.
                Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                if (Input.touchCount > 0)
                {
                    tapPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                }

                Collider2D touchedObj = Physics2D.OverlapPoint(tapPoint, _myLayerMask);

                if (touchedObj)
                {
                    if (touchedObj.transform == this.transform)
                    {
                        Debug.Log("アクション");
                        //受付停止
                        _acceptAction = false;

                        //髪の毛さんを手動モードに切り替えて演出が終わったら自動に戻す
                        _rootBone.GetComponent<UnityChan.SpringBone>().isAnimated = true;
                        // Shake settings: 0.3 seconds, strength actionStrength, vibrato 10,
                        // randomness 90, no fade-out.
                        _rootBone.DOShakeRotation(0.3f, actionStrength, 10, 90, false).OnComplete(() =>
                        {
                            //受付再開
                            AcceptAction();
                        });
                    }
                }
            }
        }
    }
    //水やり行動
    public void WaterSupplyAction()
    {
        
    }

    /// <summary>
    /// Runs only from the shake's OnComplete; it hands the bone back to the SpringBone and
    /// re-enables taps.
    /// </summary>
    void AcceptAction()
    {
        _acceptAction = true;
        _rootBone.GetComponent<UnityChan.SpringBone>().isAnimated = false;
    }
}
