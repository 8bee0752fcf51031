using UnityEngine;

public class SnailCtrl : MonoBehaviour
{
    //虫のID番号
    [SerializeField] public int _idNum;
    //獲得できるポイント
    [SerializeField] public int _point;
    //捕獲状態か
    [HideInInspector] public bool _touched;
}
