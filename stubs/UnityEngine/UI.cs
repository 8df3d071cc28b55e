// Stand-in of Unity's UI components (UnityEngine.UI) that the scripts call: nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Button : Behaviour { }
}
