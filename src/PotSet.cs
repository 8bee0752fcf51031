using UnityEngine;

/// <summary>
/// 鉢の形ごとのスキン画像
/// </summary>
public class PotSet : ScriptableObject
{
    public Sprite[] _ciclePotSet;
    public Sprite[] _squarePotSet;
    public Sprite[] _spherePotSet;
}
