using UnityEngine;

/// <summary>
/// シーン内の一つ目をInstanceとして返す
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static private T _instance;

    static public T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return _instance;
        }
    }
}
