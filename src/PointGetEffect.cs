using UnityEngine;
using UnityEngine.UI;

public class PointGetEffect : MonoBehaviour
{
    //合計ポイントを表示
    public void PointGetAction(int point)
    {
        GetComponent<Text>().text = point.ToString();
    }
}
