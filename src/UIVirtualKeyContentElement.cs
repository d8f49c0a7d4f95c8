/*
 * Builds a row of virtual keys from a string array, taking one pooled key per string and giving
 * back all earlier keys first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityWeld.Binding;

[Binding]
public class UIVirtualKeyContentElement : MonoBehaviour
{
    public List<UIVirtualKeyElement> Elements = new List<UIVirtualKeyElement>();
    public FastPrefabPool Pool_Keycore;

    public void Fresh(string[] array)
    {
        Clear();

        for (int i = 0; i < array.Length; i++)
        {
            // SetStr sets only the label. It neither binds a click handler nor changes the width.
            UIVirtualKeyElement ele = Pool_Keycore.Alloc<UIVirtualKeyElement>();
            ele.SetStr(array[i]);
            Elements.Add(ele);
        }
    }

    public void Clear()
    {
        // Each key is cleared before it goes back to the pool, so a reused key has no stale
        // callbacks or frame.
        Elements.ForEach((o) => { o.Clear(); Pool_Keycore.Recycle(o.transform); });
        Elements.Clear();
    }

    public void Awake()
    {
        Pool_Keycore = gameObject.transform.Find("Pool_Keycore").GetComponent<FastPrefabPool>();
    }
}
