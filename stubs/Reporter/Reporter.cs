// Stand-in for Unity Logs Viewer (Reporter): the in-game log window; it is ready once it wakes, and there is no screen to draw it on.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public bool Initialized { get; private set; }

    void Awake() => Initialized = true;

    /// <summary>Opens the log window (nothing is drawn here).</summary>
    public void ShowGUIView() { }
}
