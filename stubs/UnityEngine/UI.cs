// Stand-in for Unity's UI module (UnityEngine.UI): Text and Image hold what they show; nothing is
// rendered.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}
