using UnityEngine;

public class SproutCtrl : MonoBehaviour
{
    //芽が出た状態の見た目
    [SerializeField] GameObject _sprout;

    public void Sprouting()
    {
        _sprout.SetActive(true);
    }
}
