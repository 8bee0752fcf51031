/*
 * Shows the ad movie button once its MovieRewardButton reports a prepared reward and the player's
 * _adMovieCount exceeds _adMovieActiveTime. Start sets the button either way, while Update only
 * switches it on later.
 */
using UnityEngine;
using DG.Tweening;

public class AdMovieButtonCtrl : MonoBehaviour {

  
    [SerializeField]
    private int _adMovieActiveTime;

    [SerializeField]
    private GameObject _adMovieButton;

    
	void Start ()
    {

        if (_adMovieButton.GetComponent<MovieRewardButton>().getPreparedMovieReward() &&　PlayerStats.InstancePlayerStats._adMovieCount > _adMovieActiveTime)
        { 
            SetAdMovieButton(true);
        }
        else
        {
            SetAdMovieButton(false);
      
        }

      
    }

  

    void Update ()
    {
        if (_adMovieButton.GetComponent<MovieRewardButton>().getPreparedMovieReward() && PlayerStats.InstancePlayerStats._adMovieCount > _adMovieActiveTime && !_adMovieButton.activeSelf)
        {
            SetAdMovieButton(true);
        }
           
     
    }

    /// <summary>
    /// Shared by Start and Update to show or hide the button object.
    /// </summary>
    public void SetAdMovieButton(bool activate)
    {
        _adMovieButton.SetActive(activate);
   
    }
    

}
