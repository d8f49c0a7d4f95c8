/*
 * Links a RectTransform to the game settings panel's screen-adaptation setting. On enable it
 * passes the panel's current AdaptationValue to _AdjustNotch, at Start it subscribes that method
 * to SetScreenAdaptation, and on destroy it unsubscribes. Each step is skipped when the settings
 * panel has no instance.
 */
using UnityEngine;

public class UIScreenAdaptation : MonoBehaviour
{
    [HideInInspector]
    public RectTransform Rect_Self;
    
    void Awake()
    {
        Rect_Self = GetComponent<RectTransform>();
    }

    private void Start()
    {
        if (!PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            return;
        }
        
        PrefabSingleton<UIGameSetPanel>.Instance.SetScreenAdaptation += _AdjustNotch;
    }

    void OnEnable()
    {
        if (Rect_Self == null)
        {
            return;
        }
        
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            _AdjustNotch(PrefabSingleton<UIGameSetPanel>.Instance.AdaptationValue);
        }
    }

    private void _AdjustNotch(float value)
    {
        return;
    }
    
    void OnDestroy()
    {
        if (Rect_Self == null)
        {
            return;
        }
        
        // Start subscribes only when the panel exists, and removing a handler that was never added
        // leaves the delegate unchanged.
        if (!PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            return;
        }
        
        PrefabSingleton<UIGameSetPanel>.Instance.SetScreenAdaptation -= _AdjustNotch;
    }
}
