/*
 * Plays a rewarded movie through an Adfurikun utility found by object name. When playback
 * finishes, a coroutine waits for the close callback, then spawns ten insects, resets the
 * in-memory and saved ad-movie counts to zero, and turns this ad button off. The reward therefore
 * needs a finish followed by a close.
 */
using System.Collections;
using UnityEngine;

public class MovieRewardButton : MonoBehaviour
{
    public InsectSpawner _insectSpawner;

    [SerializeField] AdMovieButtonCtrl _myAdMovieButton;

    GameObject _rewardObject;
    AdfurikunMovieRewardUtility _rewardUtility;
    bool _close;

    void Start()
    {
        _rewardObject = GameObject.Find("AdfurikunMovieRewardUtility");
        _rewardUtility = _rewardObject.GetComponent<AdfurikunMovieRewardUtility>();
        // Assigning rather than adding these delegates means only this button's handlers receive
        // the utility's events.
        _rewardUtility.onPrepareSuccess = onPrepareSuccess;
        _rewardUtility.onStartPlaying = onStartPlaying;
        _rewardUtility.onFinishPlaying = onFinishedPlaying;
        _rewardUtility.onFailedPlaying = onFailedPlaying;
        _rewardUtility.onCloseAd = onAdClose;
    }

    public void pushButton()
    {
        _rewardUtility.playMovieReward();
    }
    public bool getPreparedMovieReward()
    {
        return _rewardUtility.isPreparedMovieReward();
    }

    private void onPrepareSuccess(string appId)
    {
    }
    private void onStartPlaying(string appId, string adnetworkKey)
    {

    }
    private void onFinishedPlaying(string appId, string adnetworkKey)
    {
        // Clearing _close first makes the coroutine wait for a close that comes after this finish.
        _close = false;
        StartCoroutine(spawnInsect());
    }
    private void onFailedPlaying(string appId, string adnetworkKey)
    {
    }
    private void onAdClose(string appId, string adnetworkKey)
    {
        _close = true;
    }

    IEnumerator spawnInsect()
    {
        yield return new WaitUntil(()=>_close);

        _insectSpawner.SpawnInsectByAdButton(10);

        PlayerStats.InstancePlayerStats._adMovieCount = 0;
        ES2.Save(0, DataKey.DATAKEY_INT_ADMOVIECOUNT);

        _myAdMovieButton.SetAdMovieButton(false);
    }
}
