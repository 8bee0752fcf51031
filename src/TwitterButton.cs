/*
 * Saves a screenshot, waits until its file exists, then shares it with fixed text and links
 * through SocialConnector.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TwitterButton : MonoBehaviour
{
	bool _tweetNow;
	public bool TweetNow
	{
		get { return _tweetNow; }
		set { _tweetNow = value; }
	}

    public void clickTwitterButton()
    {
        StartCoroutine(_Share());
    }

    public IEnumerator _Share()
	{
		string imgPath = Application.persistentDataPath + "/image.png";
		// Deleting first makes the existence check wait for the new capture instead of a previous
		// file.
		File.Delete (imgPath);
		ScreenCapture.CaptureScreenshot("image.png");
		while (true)
		{
			if (File.Exists(imgPath))
				break;
		 
			yield return null;
		}
        
		_tweetNow = true;

        string tweetText = "#ポケットプランツ ";
		string tweetURL = "【iPhone】https://ios.example/app 【Android】https://android.example/app";

		SocialConnector.SocialConnector.Share (tweetText, tweetURL, imgPath);
	}
}
