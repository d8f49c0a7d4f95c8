/*
 * Reuses copies of the Element prefab. Alloc takes a queued instance or instantiates a new one and
 * places it under a parent, and Recycle deactivates an instance, moves it back under the pool's
 * own transform and queues it. ClearPoolCache destroys only queued instances, not ones still
 * handed out.
 */
using System.Collections.Generic;
using UnityEngine;

public class FastPrefabPool : MOD_MonoBehaviour
{
    public Transform Element;

    public Transform Content = null;

    private Queue<GameObject> _cachePool = new Queue<GameObject>();

    public int PreloadAmount = 0;

    /// <summary>
    /// On the UI layer the base RTE component is not created.
    /// </summary>
    public override void CreateRTEComponent()
    {
        int uiLayer = LayerMask.NameToLayer("UI");
        if (this.gameObject.layer != uiLayer) 
        { 
            base.CreateRTEComponent();
        }
    }

    public Transform Alloc(Transform parent, Vector3 pos, Quaternion rot)
    {
        if (Element == null)
            return null;

        GameObject obj = null;
        if (_cachePool.Count > 0)
            obj = _cachePool.Dequeue();

        // Covers both an empty queue and a queued object that Unity has since destroyed.
        if (obj == null)
            obj = GameObject.Instantiate(Element.gameObject);

        // Content defaults to this transform on first use, so a null parent falls back to the pool
        // itself.
        if (Content == null)
            Content = this.transform;

        if (parent == null)
            parent = Content;

        if (parent != null)
        {
            GameHelper.RestTransform(obj.transform, parent);

            obj.transform.localPosition = pos;
            obj.transform.localRotation = rot;
        }

        obj.SetActive(true);

        return obj.transform;
    }

    public Transform Alloc(Transform parent = null)
    {
        return Alloc(parent, Vector3.zero, Quaternion.identity);
    }

    public T Alloc<T>(Transform parent = null)
    {
        Transform obj = Alloc(parent, Vector3.zero, Quaternion.identity);
        if (obj == null)
            return default(T);

        return obj.GetComponent<T>();
    }

    public void Recycle(Transform obj)
    {
        if (obj == null || obj.gameObject == null)
            return;

        obj.gameObject.SetActive(false);

        GameHelper.RestTransform(obj, this.transform);

        // A second Recycle of the same object is ignored, so it cannot be handed out twice.
        if (!_cachePool.Contains(obj.gameObject))
            _cachePool.Enqueue(obj.gameObject);
    }

    public void ClearPoolCache()
    {
        while (_cachePool.Count > 0)
        {
            GameObject.Destroy(_cachePool.Dequeue());
        }
    }
}
