// Stand-in for the Unity engine (UnityEngine.Font, FontStyle): a named font; no glyphs.
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object { }
}
