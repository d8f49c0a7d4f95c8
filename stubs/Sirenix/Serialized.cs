// Stand-in for Odin Inspector (Sirenix.OdinInspector.SerializedMonoBehaviour/SerializedScriptableObject): the engine's MonoBehaviour and ScriptableObject.
namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }

    public abstract class SerializedScriptableObject : UnityEngine.ScriptableObject { }
}
