// Stand-in for the Unity engine (UnityEngine.Font): a named font; no glyphs.
namespace UnityEngine
{
    public class Font : Object { }
}
