/*
 * Creates a web view on start that fills the screen below a header band scaled from a 640x1136
 * layout and starts it hidden. setVisible shows or hides the view together with the header object.
 */
using UnityEngine;

public class SYTALORAppsWebView : MonoBehaviour
{
    public GameObject _header;

    UniWebView _webView;
    float scale = 0;
    // Use this for initialization
    void Start()
    {
        float scaleX = (float)Screen.width / 640;
        float scaleY = (float)Screen.height / 1136;
        if(scaleX < scaleY)
        {
            scale = scaleX;
        }
        else
        {
            scale = scaleY;
        }

        // Only vertical letterboxing is offset. E.g. 1080x1920 gives scale 1.6875 and ofsetY 3, so
        // the frame starts at 136.5 and is 1782 tall.
        float ofsetY;
        if(scaleX > scaleY)
        {
            ofsetY = 0;
        }
        else
        {
            ofsetY = Screen.height - (1136 * scaleX);
        }

        _webView = new GameObject("UniWebView").AddComponent<UniWebView>();
        _webView.Load("http://apps.example/apps/ios/apps_ios.html");
        _webView.Frame = new Rect(0, 80 * scale + (ofsetY / 2), Screen.width, Screen.height - (80 * scale) - ofsetY);
        _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
    }

    public void setVisible(bool flag)
    {
        if(flag)
        {
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
            _header.SetActive(true);
        }
        else
        {
            _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
            _header.SetActive(false);
        }
        
    }
}
