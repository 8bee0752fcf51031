/*
 * Drives the gallery caption panel that shows one insect or flower. OpenPanel shows the panel and
 * the touch-blocking area. SetInsect and SetFlower punch the panel, and only when that tween
 * completes do they build the display: they record the entry as seen in ES2, lower the gallery
 * notice count and instantiate the entry's prefab into _captionObject. ClosePanel hides
 * everything, destroys that object and resets the touch flag and camera size that SetFlower
 * changes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 各ギャラリーのキャプションパネルの制御
/// </summary>
public class CaptionPanelCtrl : MonoBehaviour {

  
    [SerializeField]
    private GameObject _obstractTouchArea;
    [SerializeField]
    private GameObject _captionPanel;
    [SerializeField]
    private Transform _captionImageCenter;

    [SerializeField]
    private InsectSet _insectSet;

    [SerializeField]
    private GameObject[] _potObjects;

    [SerializeField]
    private PotSet _potSet;

    [SerializeField]
    private GameObject[] _flowerObject;
    [SerializeField]
    private Transform[] _flowerPosition;

    [SerializeField]
    private Text _pointLabel;

    /// <summary>
    /// Holds the instance built by SetInsect or SetFlower until ClosePanel destroys it.
    /// </summary>
    private GameObject _captionObject;

    public void OpenPanel()
    {
        _obstractTouchArea.SetActive(true);
        _captionPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        _obstractTouchArea.SetActive(false);
        _captionPanel.SetActive(false);
        _pointLabel.gameObject.SetActive(false);

        if (_captionObject != null)
        {
            // KillAll stops every running DOTween tween, not only those on the displayed object.
            DOTween.KillAll();

            Destroy(_captionObject);
        }

        // SetFlower sets this flag true; closing clears it.
        PlayerStats.InstancePlayerStats.enableTouchAction =false;

        // SetFlower zooms the camera to 11.111112 or 10; closing puts it back to 5.
        Camera.main.orthographicSize = 5;
    }

    public void SetInsect(int Num)
    {
        // Resetting the scale first stops repeated punches from stacking a leftover offset.
        _captionPanel.transform.localScale = Vector3.one;
        // The content is built only in OnComplete, so it appears after the 0.3 second punch.
        _captionPanel.transform.DOPunchScale(Vector3.one * 0.1f, 0.3f, 10, 1).OnComplete(() => {
            // Nothing is shown when the panel was closed during the punch.
            if (!_captionPanel.activeSelf) return;
            _captionPanel.transform.localScale = Vector3.one;


            // The key's existence marks the insect as seen, so the notice count drops only on its
            // first viewing. For example, 3 becomes 2, and 0 goes to -1 and is clamped back to 0.
            if (!ES2.Exists(DataKey.DATAKEY_BOOL_INSECTSGALLERY_ + Num))
            {
                ES2.Save(true, DataKey.DATAKEY_BOOL_INSECTSGALLERY_ + Num);

                int notice = ES2.Load<int>(DataKey.DATAKEY_INT_GALLERYNOTICE);
                notice--;
                notice = Mathf.Clamp(notice, 0, 9999);
                ES2.Save(notice, DataKey.DATAKEY_INT_GALLERYNOTICE);

            }

            //テストためパネルの絵はプレハブでおく。デバイスの大きさにより解像度かわるかも。
            _captionObject = Instantiate(_insectSet._AllInsects[Num]);
            _pointLabel.gameObject.SetActive(true);

            // Whichever of InsectCtrl or SnailCtrl the prefab carries gets _touched set and
            // supplies the label, such as "50 Pt". If it has neither, the label keeps its previous
            // text.
            if (_captionObject.GetComponent<InsectCtrl>())
            {
                _captionObject.GetComponent<InsectCtrl>()._touched = true;
                _pointLabel.text = _captionObject.GetComponent<InsectCtrl>()._point.ToString() + " Pt";
            }
            if (_captionObject.GetComponent<SnailCtrl>())
            {
                _captionObject.GetComponent<SnailCtrl>()._touched = true;
                _pointLabel.text = _captionObject.GetComponent<SnailCtrl>()._point.ToString() + " Pt";
            }

            // Vector3.back moves the object one unit along negative z from the panel center.
            _captionObject.transform.position = _captionImageCenter.position + Vector3.back;
        });
    }

 
    public void SetFlower(int Num)
    {
        _captionPanel.transform.localScale = Vector3.one;
        _captionPanel.transform.DOPunchScale(Vector3.one * 0.1f, 0.3f, 10, 1).OnComplete(() => {
            if (!_captionPanel.activeSelf) return;
            _captionPanel.transform.localScale = Vector3.one;

            if (!ES2.Exists(DataKey.DATAKEY_BOOL_FLOWERSGALLERY_ + Num))
            {
                ES2.Save(true, DataKey.DATAKEY_BOOL_FLOWERSGALLERY_ + Num);

                int notice = ES2.Load<int>(DataKey.DATAKEY_INT_GALLERYNOTICE);
                notice--;
                notice = Mathf.Clamp(notice, 0, 9999);
                ES2.Save(notice, DataKey.DATAKEY_INT_GALLERYNOTICE);
            }

            // Flowers show no point label.
            _pointLabel.gameObject.SetActive(false);

            int flowerPotType=0;
            int flowerSkinNum=0;
            // Only Num 0 and 1 load saved pot data. Any other Num keeps pot type 0, skin 0 and the
            // current camera size.
            switch (Num)
            {
                case 0:
                    flowerPotType = ES2.Load<int>(DataKey.DATAKEY_INT_SUNFLOWER_POTTYPE);
                    flowerSkinNum = ES2.Load<int>(DataKey.DATAKEY_INT_SUNFLOWER_SKINNUM);
                    Camera.main.orthographicSize = 11.111112f;
                    break;
                case 1:
                    flowerPotType = ES2.Load<int>(DataKey.DATAKEY_INT_HYDRANGEA_POTTYPE);
                    flowerSkinNum = ES2.Load<int>(DataKey.DATAKEY_INT_HYDRANGEA_SKINNUM);
                    Camera.main.orthographicSize = 10;
       
                    break;

            }

            _captionObject = Instantiate(_potObjects[flowerPotType]);

            // The pot type picks which PotSet sprite array the skin index reads. The sprite goes
            // on the prefab's child named "Pot". A pot type above 2 keeps the prefab's own sprite.
            switch(flowerPotType)
            {
                case 0:
                    _captionObject.transform.Find("Pot").GetComponent<SpriteRenderer>().sprite = _potSet._ciclePotSet[flowerSkinNum];
                    break;
                case 1:
                    _captionObject.transform.Find("Pot").GetComponent<SpriteRenderer>().sprite = _potSet._squarePotSet[flowerSkinNum];
                    break;
                case 2:
                    _captionObject.transform.Find("Pot").GetComponent<SpriteRenderer>().sprite = _potSet._spherePotSet[flowerSkinNum];

                    break;
            }

            Transform _potPivot = _captionObject.GetComponent<PotCtrl>()._plantPivot;

            // The flower is spawned at the pot's _plantPivot and parented to it.
            GameObject flowerObject = Instantiate(_flowerObject[Num], _potPivot.transform.position, Quaternion.identity, _potPivot);
            flowerObject.transform.SetParent(_potPivot);
            // Sprouting runs once, and then SproutCtrl is disabled, so Unity stops calling its
            // Update.
            flowerObject.GetComponent<SproutCtrl>().Sprouting();
            flowerObject.GetComponent<SproutCtrl>().enabled = false;


            // Each flower has its own display position, indexed like the flower prefabs.
            _captionObject.transform.position = _flowerPosition[Num].position;

            PlayerStats.InstancePlayerStats.enableTouchAction = true;
        });
    }

}
