/*
 * ScriptableObject asset holding four arrays of plant prefabs, one per seed.
 */
using UnityEngine;

public class PlantSet : ScriptableObject
{
    //ここで、それぞれの種が参照する植物リストを管理する
    public GameObject[] _seed01Plants;
    public GameObject[] _seed02Plants;
    public GameObject[] _seed03Plants;
    public GameObject[] _seed04Plants;

}
