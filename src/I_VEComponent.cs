using UnityEngine;

/// <summary>
/// A widget of the visual (type) editor that UIVisualElementPool draws, tracks and recycles.
/// </summary>
public interface I_VEComponent
{
    /// <summary>
    /// The widget's root transform.
    /// </summary>
    Transform GetEleTrs();

    /// <summary>
    /// Recycles the widget together with what its actions created.
    /// </summary>
    void Clear();
}
