using UnityEngine;

public class PotCtrl : MonoBehaviour
{
    //植物を置く位置
    public Transform _plantPivot;
    //水やり後の鉢のマーク
    [SerializeField] GameObject _waterMark;

    public void ActivateWaterMark()
    {
        _waterMark.SetActive(true);
    }
}
