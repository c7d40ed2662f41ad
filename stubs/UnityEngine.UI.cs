// Stand-in for Unity's UI components (UnityEngine.UI), which can't be had here: the fields the project
// uses, kept so they can be read. Not Unity's code.
namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }

    public class Image
    {
        public Sprite sprite;
    }

    public class Slider
    {
    }
}
