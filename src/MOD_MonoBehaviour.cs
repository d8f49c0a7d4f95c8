/*
 * Base behaviour that destroys any existing ExposeToEditor component on its object and adds a
 * fresh one.
 */
using Battlehub.RTCommon;
using Sirenix.OdinInspector;
using UnityEngine;

public class MOD_MonoBehaviour : SerializedMonoBehaviour
{
    public virtual void CreateRTEComponent()
    {
        ExposeToEditor exposer = gameObject.GetComponent<ExposeToEditor>();
        if (exposer != null)
        {
            DestroyImmediate(exposer);
        }

        gameObject.AddComponent<ExposeToEditor>();
    }
}
