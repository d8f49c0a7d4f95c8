/*
 * Draws an arched arrow between two points from pooled node transforms, with the Trans_Target
 * marker as the last node. Open and Close store the ends and return the pooled nodes, which
 * empties the node list. LateUpdate refills the list with nodeCount pooled nodes plus the target
 * whenever the count is off. It then samples a quadratic Bézier arc _vertexCount times, keeps one
 * point per node, and places each node on its point, rotated to follow the curve. Awake finds the
 * pool and the target by child path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("Effect/Prefabs/FXArrowLine")]
public class FXArrowLine : MonoBehaviour
{
    private int nodeCount = 13;

    [SerializeField]
    private float _height = 10;

    [SerializeField]
    private float _offsetHeight = 1;

    private List<Transform> _cacheNodes = new List<Transform>();
    private List<Vector3> _posList = new List<Vector3>();

    [UnityEngine.SerializeField]
    private Vector3 _startPoint;

    [UnityEngine.SerializeField]
    private Vector3 _endPoint;

    [UnityEngine.SerializeField]
    private int _vertexCount;

    public FastPrefabPool Pool_Node;
    public Transform Trans_Target;
    public Image Image_Target;

    public List<Material> Materials = new List<Material>();

    public void Open(Vector3 startPoint, Vector3 endPoint)
    {
        _startPoint = startPoint;
        _endPoint = endPoint;

        gameObject.SetActive(true);

        // The target is a fixed child, not a pooled node, so it is taken out of the list before
        // the rest go back to the pool.
        _cacheNodes.Remove(Trans_Target.transform);

        _cacheNodes.ForEach(o =>
        {
            Pool_Node.Recycle(o);
        });
        _cacheNodes.Clear();
    }

    public void SwitchMatertial(int index)
    {
    }

    public void Close()
    {
        gameObject.SetActive(false);

        _cacheNodes.Remove(Trans_Target.transform);

        _cacheNodes.ForEach(o =>
        {
            Pool_Node.Recycle(o);
        });
        _cacheNodes.Clear();
    }

    void LateUpdate()
    {
        // After Open or Close the list is empty, so the next frame allocates 13 nodes and appends
        // the target, 14 in all.
        if (_cacheNodes.Count != nodeCount + 1)
        {
            _cacheNodes.Remove(Trans_Target.transform);

            _cacheNodes.ForEach(o =>
            {
                Pool_Node.Recycle(o);
            });
            _cacheNodes.Clear();

            for (int i = 0; i < nodeCount; i++)
            {
                var node = Pool_Node.Alloc();
                _cacheNodes.Add(node);
            }
            _cacheNodes.Add(Trans_Target.transform);
        }

        _posList.Clear();
        for (int i = 0; i < _vertexCount; i++)
        {
            // Both ends are raised by _offsetHeight, and progress runs from 0 to 1 across the
            // samples.
            Vector3 vextex = GetLinePointPos(_startPoint + new Vector3(0, _offsetHeight, 0), _endPoint + new Vector3(0, _offsetHeight, 0), i * 1.0f / (_vertexCount - 1));
            // A sample is kept only once floor(i/_vertexCount * node count) reaches the number
            // kept so far. With 28 samples and 14 nodes, i=0 gives 0, i=1 gives 0 (skipped), and
            // i=2 gives 1, so every second sample is kept and 14 points result.
            if (Mathf.FloorToInt((i * 1.0f / _vertexCount) * _cacheNodes.Count) >= _posList.Count)
            {
                _posList.Add(vextex);
            }
        }

        for (int i = 0; i < _posList.Count; i++)
        {
            // Each node faces the next point; the last node has none, so it uses the segment from
            // the previous point.
            if (i < _posList.Count - 1)
            {
                _cacheNodes[i].position = _posList[i];
                var vecNormal = _posList[i + 1] - _posList[i];
                var angle = Vector3.Angle(vecNormal, Vector3.up);
                var cross = Vector3.Cross(vecNormal, Vector3.up);
                // Vector3.Angle is unsigned, so the sign of the cross product's z picks the turn
                // direction. A segment pointing along +x gives angle 90 and cross z = +1, so z
                // becomes -90, which turns the node's up axis to point right.
                _cacheNodes[i].transform.localEulerAngles = new Vector3(0, 0, cross.z < 0 ? angle : -angle);
            }
            else
            {
                _cacheNodes[i].position = _posList[i];
                var vecNormal = _posList[i] - _posList[i - 1];
                var angle = Vector3.Angle(vecNormal, Vector3.up);
                var cross = Vector3.Cross(vecNormal, Vector3.up);
                _cacheNodes[i].transform.localEulerAngles = new Vector3(0, 0, cross.z < 0 ? angle : -angle);
            }
        }
    }

    /// <summary>
    /// 贝塞尔
    /// </summary>
    /// <param name="curPos">发射目的点</param>
    /// <param name="tarPos">目标点</param>
    /// <param name="progress">0-1</param>
    /// <returns></returns>
    private Vector3 GetLinePointPos(Vector3 curPos, Vector3 tarPos, float progress)
    {
        float distance = Vector3.Distance(curPos, tarPos);
        // The arc height grows with distance: with _height 10 and ends 5 apart, the control point
        // sits 10 above the midpoint, and the curve's peak sits half that, 5, above it.
        float height = _height * distance / 5;
        Vector3 qh = Vector3.Lerp(curPos, tarPos, 0.5f) + new Vector3(0f, height, 0f); //中间点叠加高度
        var p2 = Vector3.Lerp(curPos, qh, progress);
        var p3 = Vector3.Lerp(qh, tarPos, progress);
        // Interpolating the two interpolations (de Casteljau) gives the quadratic Bézier point for
        // this progress.
        var trans = Vector3.Lerp(p2, p3, progress);

        return trans;
    }

    public void Awake()
    {
        // The child paths must exist in the prefab; Find returns null otherwise.
        this.Pool_Node = ((Transform)this.gameObject.transform.Find("Pool_Node")).GetComponent<FastPrefabPool>();
        this.Trans_Target = ((Transform)this.gameObject.transform.Find("Trans_Target")).GetComponent<Transform>();
        this.Image_Target = ((Transform)this.gameObject.transform.Find("Trans_Target/Image_Target")).GetComponent<Image>();
    }
}
