using UnityEngine;

public class ReviewManager : MonoBehaviour
{

    [SerializeField] string appleId_ios = string.Empty;

    
    // Use this for initialization
    void Start()
    {
        checkReview();
    }

    public void reviewRequest()
    {
#if UNITY_IOS
	    string reviewUrl = "itms-apps://itunes.apple.com/jp/app/" + appleId_ios + "?action=write-review";
#else
        string reviewUrl = "https://play.google.com/store/apps/details?id=" + Application.identifier;
#endif
        Application.OpenURL(reviewUrl);

    }

    public bool checkReview()
    {
        int reviewCount = PlayerPrefs.GetInt("REVIEW_COUNT", 0);
        if(reviewCount >= 10)
        {
            return false;
        }

        bool canReview = false;
        reviewCount++;

        if(reviewCount == 10)
        {
            canReview = true;
        }

        PlayerPrefs.SetInt("REVIEW_COUNT", reviewCount);
        PlayerPrefs.Save();

        return canReview;
    }

    
}
