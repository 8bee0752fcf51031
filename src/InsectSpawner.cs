/*
 * Manages the scene's insect population and its saved list of insect IDs. Awake reads the seed
 * number and re-creates each saved insect from the flat prefab list without saving again. Update
 * converts PlayerStats' insect spawn counter into spawns, one per _insectSpawnTime units, skipping
 * any attempt made while five or more insects are alive, and then resets the counter. SpawnInsect
 * picks a prefab from the seed's weighted list, places it at x=5 or x=-5 and appends its ID to the
 * saved list. RemoveInsect, called on capture, drops an ID and saves the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class InsectSpawner : MonoBehaviour
{
    //対応する虫の中からからランダムで選択したセットを生成
    public InsectSet _myInsectSet;
    //種ごとに固有の虫のリストがあるので、どの種かをここに代入
    int _flowerType = 99;
    //生成される間隔となる単位時間
    [SerializeField] int _insectSpawnTime;
    /// <summary>
    /// Number of spawn periods still to process in the current Update pass.
    /// </summary>
    int _spawnNum;

    //今生成されている虫たち
    public List<int> _spawnedInsects = new List<int>();

    private void Awake()
    {
        if (ES2.Exists(DataKey.DATAKEY_INT_SEEDNUM))
        {
            _flowerType = ES2.Load<int>(DataKey.DATAKEY_INT_SEEDNUM);
        }
        else
        {
            //たね一個目の虫のリスト
            _flowerType = 0;
        }

        //生成した虫を管理
        if (ES2.Exists(DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS))
        {
            Debug.Log("生成済みのムシ数 " + (ES2.LoadList<int>(DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS).Count).ToString());
            // Saved IDs index _AllInsects directly, so each prefab's _idNum must equal its
            // position in that list.
            _spawnedInsects = ES2.LoadList<int>(DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS);
            //前もって生成していた分を生成する
            for (int loop = 0; loop < _spawnedInsects.Count; loop++)
            {
                // save=false re-creates the insect without adding its ID, since the ID is already
                // in the loaded list.
                SpawnInsect(_spawnedInsects[loop],false);
            }
        }
    }

    private void Update()
    {
        //単位時間を超えたら生成開始
        if (PlayerStats.InstancePlayerStats._insectSpawnCount >= _insectSpawnTime)
        {
            //単位時間を超えて経過してしまった場合その量を生成
            _spawnNum = (PlayerStats.InstancePlayerStats._insectSpawnCount) / _insectSpawnTime;
            // The seed may have changed since Awake, as in SpawnInsectByAdButton.
            _flowerType = ES2.Exists(DataKey.DATAKEY_INT_SEEDNUM) ? ES2.Load<int>(DataKey.DATAKEY_INT_SEEDNUM) : 0;
            Debug.Log("ムシ生成数" + _spawnNum);
            while (_spawnNum > 0)
            {
                // An attempt made while five or more insects are alive is used up without spawning
                // anything.
                if (_spawnedInsects.Count < 5)
                {
                    //種に対応するリストから虫を決めて生成
                    int num = 0;

                    switch (_flowerType)
                    {
                        case 0:
                            // Choose returns the index as a float, and the cast turns it back into
                            // an int list index.
                            num = (int)_myInsectSet.Choose(_myInsectSet._insectSet0);                            
                            break;
                        case 1:
                            num = (int)_myInsectSet.Choose(_myInsectSet._insectSet1);
                            break;
                        case 2:
                            num = (int)_myInsectSet.Choose(_myInsectSet._insectSet2);
                            break;
                        case 3:
                            num = (int)_myInsectSet.Choose(_myInsectSet._insectSet3);
                            break;
                    }
                    Debug.Log(num);
                    SpawnInsect(num);
                }
                _spawnNum--;
            }
            //生成済みなので初期化
            PlayerStats.InstancePlayerStats._insectSpawnCount = 0;
            ES2.Save(0, DataKey.DATAKEY_INT_INSECTSPAWNCOUNT);
        }
    }

    public void SpawnInsect(int insectNum, bool save = true)
    {
        //右に生成するか左に生成するかで初期位置を設定
        Vector3 SpawnPosition = new Vector3(0f, 0f, 0.1f);

        // Random.value > 0.5 places the insect at the right edge (x=5), otherwise at the left edge
        // (x=-5); z is fixed at 0.1.
        if (Random.value > 0.5f)
        {
            SpawnPosition.x = 5;
        }
        else
        {
            SpawnPosition.x = -5;
        }

        GameObject spawnedObject = null;

        Debug.Log(_flowerType + " 花の種類 " + insectNum + " 虫の番号 ");

        // save decides the lookup. True treats insectNum as an index into the seed's weighted
        // list; false treats it as a saved ID into _AllInsects.
        if (save)
        {
            switch (_flowerType)
            {
                case 0:
                    spawnedObject = Instantiate(_myInsectSet._insectSet0[insectNum]._insect, SpawnPosition, Quaternion.identity);
                    break;
                case 1:
                    spawnedObject = Instantiate(_myInsectSet._insectSet1[insectNum]._insect, SpawnPosition, Quaternion.identity);
                    break;
                case 2:
                    spawnedObject = Instantiate(_myInsectSet._insectSet2[insectNum]._insect, SpawnPosition, Quaternion.identity);
                    break;
                case 3:
                    spawnedObject = Instantiate(_myInsectSet._insectSet3[insectNum]._insect, SpawnPosition, Quaternion.identity);
                    break;
            }
        }
        else
        {
            //保存済みの番号から生成する
            spawnedObject = Instantiate(_myInsectSet._AllInsects[insectNum], SpawnPosition, Quaternion.identity);
        }
        //スポーンした虫と参照して管理
        if (save)
        {
            // The ID comes from InsectCtrl or SnailCtrl on the prefab. If the prefab has neither,
            // it is created but no ID is added to the list.
            if (spawnedObject != null)
            {
                if (spawnedObject.GetComponent<InsectCtrl>())
                {
                    Debug.Log(spawnedObject.GetComponent<InsectCtrl>()._idNum + " のムシを生成");
                    _spawnedInsects.Add(spawnedObject.GetComponent<InsectCtrl>()._idNum);
                }
                if (spawnedObject.GetComponent<SnailCtrl>())
                {
                    Debug.Log(spawnedObject.GetComponent<SnailCtrl>()._idNum + " のムシを生成");
                    _spawnedInsects.Add(spawnedObject.GetComponent<SnailCtrl>()._idNum);
                }
                //ムシ管理にセーブ
                ES2.Save(_spawnedInsects, DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS);
            }
            else
            {
                Debug.Log("オブジェクトnull");
            }
           
        }
        
    }

    /// <summary>
    /// Spawns spawnNum insects from the current seed's list in one call, rereading the seed first;
    /// unlike Update, it applies no five-insect limit.
    /// </summary>
    public void SpawnInsectByAdButton(int spawnNum)
    {
        if (ES2.Exists(DataKey.DATAKEY_INT_SEEDNUM))
        {
            _flowerType = ES2.Load<int>(DataKey.DATAKEY_INT_SEEDNUM);
        }
        else
        {
            //たね一個目の虫のリスト
            _flowerType = 0;
        }

        for (int loop = 0;loop < spawnNum;loop++)
        {
            //種に対応するリストから虫を決めて生成
            int num = 0;

            switch (_flowerType)
            {
                case 0:
                    num = (int)_myInsectSet.Choose(_myInsectSet._insectSet0);
                    break;
                case 1:
                    num = (int)_myInsectSet.Choose(_myInsectSet._insectSet1);
                    break;
                case 2:
                    num = (int)_myInsectSet.Choose(_myInsectSet._insectSet2);
                    break;
                case 3:
                    num = (int)_myInsectSet.Choose(_myInsectSet._insectSet3);
                    break;
            }
            SpawnInsect(num);
        }
    }

    /// <summary>
    /// List.Remove deletes only the first equal ID, so with two insects sharing an ID one entry
    /// remains.
    /// </summary>
    public void RemoveInsect(int insectNum)
    {
        _spawnedInsects.Remove(insectNum);
        //ムシ管理にセーブ
        ES2.Save(_spawnedInsects, DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS);
    }
}
