/*
 * Animates copies of a chain of path nodes. Awake clones each node under this object and hides the
 * originals. LateUpdate then slides each clone from its node toward the next one. At the end of
 * each cycle it rotates the clone list, so every clone moves on one segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FXLerpNodeTip : MonoBehaviour
{
    public float Speed;
    public List<Transform> Nodes = new List<Transform>();
    
    [HideInInspector]
    public float CacheTime;
    /// <summary>
    /// Each index i drives the segment from Nodes[i] to Nodes[i+1], but which clone sits at that
    /// index changes every cycle.
    /// </summary>
    private List<GameObject> _cacheNodes = new List<GameObject>();

    public void Awake()
    {
        for (int i = 0; i < Nodes.Count; i++)
        {
            var item = UnityEngine.Object.Instantiate<GameObject>(Nodes[i].gameObject);
            GameHelper.RestTransform(item.transform, Nodes[i]);
            item.transform.SetParent(transform);
            Nodes[i].gameObject.SetActive(false);
            _cacheNodes.Add(item);
        }
    }

    public void LateUpdate()
    {
        CacheTime += Time.deltaTime * Speed;
        for (int i = 0; i < _cacheNodes.Count; i++)
        {
            // The clone at the last index has no next node, so it is not moved. With 3 nodes and
            // clones A,B,C, A runs 0→1 and B runs 1→2, and after the rotation the order is C,A,B.
            if (i + 1 < _cacheNodes.Count)
            {
                _cacheNodes[i].transform.position =
                    Vector3.Lerp(Nodes[i].transform.position, Nodes[i+1].transform.position, CacheTime);
                
                _cacheNodes[i].transform.rotation =
                    Quaternion.Lerp(Nodes[i].transform.rotation, Nodes[i+1].transform.rotation, CacheTime);
            }
        }
        // Any overshoot past 1 is dropped. Lerp clamps t, so each segment ends exactly on the next
        // node.
        if (CacheTime > 1)
        {
            var last = _cacheNodes.Last();
            _cacheNodes.Remove(last);
            _cacheNodes.Insert(0, last);
            CacheTime = 0;
        }
    }
}
