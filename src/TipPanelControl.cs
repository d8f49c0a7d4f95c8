/*
 * Registers itself with the KeyboardEventManager singleton as a tip block while enabled, and
 * removes itself on disable. Both calls are skipped when no instance exists.
 */
using UnityEngine;

public class TipPanelControl : MonoBehaviour
{
    private void OnEnable()
    {
        if(MonoSingleton<KeyboardEventManager>.HasInstance)
            MonoSingleton<KeyboardEventManager>.Instance.AddTipBlock(this);
    }

    private void OnDisable()
    {
        if(MonoSingleton<KeyboardEventManager>.HasInstance)
            MonoSingleton<KeyboardEventManager>.Instance.RemoveTipBlock(this);
    }
}
