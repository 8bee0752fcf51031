/*
 * ScriptableObject asset holding insect prefabs: one flat list indexed by saved insect ID, and
 * four weighted lists, one per seed, from which Choose draws an index by weight.
 */
using System.Collections.Generic;
using UnityEngine;

public class InsectSet : ScriptableObject
{
    public List<GameObject> _AllInsects;
    [System.Serializable]
    public struct InsectList
    {
        public GameObject _insect;
        public float _rate;
    }
    public List<InsectList> _insectSet0;
    public List<InsectList> _insectSet1;
    public List<InsectList> _insectSet2;
    public List<InsectList> _insectSet3;

    /// <summary>
    /// Roulette selection. With rates 1 and 3 (total 4), a random point of 2.0 passes index 0 (2.0
    /// - 1 = 1.0) and returns index 1. An empty list returns -1.
    /// </summary>
    public float Choose(List<InsectList> probs)
    {
        float total = 0;

        for (int c = 0; c < probs.Count; c++)
        {
            total += probs[c]._rate;
        }


        float randomPoint = Random.value * total;

        for (int i = 0; i < probs.Count; i++)
        {
            if (randomPoint < probs[i]._rate)
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i]._rate;
            }
        }

        return probs.Count - 1;
    }
}
