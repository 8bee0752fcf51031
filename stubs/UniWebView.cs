// Plain stand-in for the UniWebView web view plug-in: no page is fetched or drawn; it prints the
// page, its frame and whether it shows.
using UnityEngine;

public enum UniWebViewTransitionEdge { None }

public class UniWebView : MonoBehaviour
{
    string url;
    Rect frame;

    public Rect Frame
    {
        get => frame;
        set { frame = value; Debug.Log("[web] frame " + frame); }
    }

    public void Load(string url)
    {
        this.url = url;
        Debug.Log("[web] load " + url);
    }

    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration) => Debug.Log("[web] shown " + url + " in " + frame);

    public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration) => Debug.Log("[web] hidden " + url);
}
