/*
 * Plays a 0.3 second punch-scale tween on a transform, resetting its scale to one before and
 * after.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonAction : MonoBehaviour
{
    

    public void ButtonTweenAction(Transform myTransform)
    {
        myTransform.localScale = Vector3.one;
        myTransform.DOPunchScale(Vector3.one * 0.1f,0.3f,10,1).OnComplete(()=> {
         myTransform.localScale = Vector3.one;
          });

    }

}
