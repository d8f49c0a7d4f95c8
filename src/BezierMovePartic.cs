/*
 * Moves its GameObject along a randomly bent quadratic Bezier curve from StartPoint to EndPoint,
 * and can play an attached ParticleSystem during the trip. MoveAndPlayPartic or MoveFunc samples
 * the curve once into movePath and sets IsMove. Update then steps the transform toward one sample
 * at a time. Fresh must run first for any particle calls to happen, since _nowPar is only assigned
 * there.
 */
using UnityEngine;
using UnityEngine.VFX;


public class BezierMovePartic : MonoBehaviour
{
    public Transform StartPoint;
    public Transform EndPoint;
    public float MoveSpeed = 0f;
    public int PointCount = 0;
    /// <summary>
    /// Samples are taken at t = i/PointCount for i from 1, so the first entry lies past StartPoint
    /// and the last equals EndPoint.
    /// </summary>
    private Vector3[] movePath;
    public bool IsMove = false;
    private Vector3 _controlPoint;
    /// <summary>
    /// Position when the move began, which RestMove puts back.
    /// </summary>
    private Vector3 startPos;

    private int moveIndex = 0;
    private ParticleSystem _nowPar;
    public void Fresh()
    {
        if (_nowPar == null)
        {
           _nowPar = transform.GetComponent<ParticleSystem>();
        }
    }
    
    public void MoveAndPlayPartic()
    {
        // A call made mid-flight is ignored, so the path and moveIndex in use are not replaced.
        if(IsMove)return;
        if (_nowPar != null)
        {
            // Stopping before playing restarts the effect from its beginning.
            _nowPar.Stop();
            _nowPar.Play();
        }
        
        startPos = transform.position;
        _controlPoint = GetRandomCtrPoint(StartPoint.position, EndPoint.position);
        movePath = GetBeizerList(StartPoint.position, _controlPoint, EndPoint.position, PointCount);
        IsMove = true;
    }
    
    [Sirenix.OdinInspector.Button("移动")]
    public void MoveFunc()
    {
        if(IsMove)return;
        startPos = transform.position;
        _controlPoint = GetRandomCtrPoint(StartPoint.position, EndPoint.position);
        movePath = GetBeizerList(StartPoint.position, _controlPoint, EndPoint.position, PointCount);
        IsMove = true;
    }

    [Sirenix.OdinInspector.Button("位置回滚")]
    public void RestMove()
    {
        transform.position = startPos;
    }

    private void Update()
    {
        if(IsMove) MoveToway(this.transform, MoveSpeed);
    }

    public void MoveToway(Transform obj, float speed)
    {
        if (moveIndex > movePath.Length - 1)
        {
            return;
        }

        obj.position = Vector3.MoveTowards(obj.position, movePath[moveIndex], speed * Time.deltaTime);
        // Reaching a sample within 0.00001 advances to the next, so at most one sample is passed
        // per frame. After the last sample the object snaps onto it, IsMove clears, moveIndex
        // resets for the next run and the particles stop.
        if (Vector3.Distance(movePath[moveIndex], obj.position) < 0.00001f)
        {
            moveIndex++;
            if (moveIndex == movePath.Length)
            {
                obj.position = movePath[moveIndex - 1];
                IsMove = false;
                moveIndex = 0;
                if (_nowPar != null)
                {
                    _nowPar.Stop();
                }
            }
        }
    }
    
    //随机获取控制点
    public Vector3 GetRandomCtrPoint(Vector3 startPoint, Vector3 endPoint)
    {
        // The signs of x and y follow the direction from start to end. The integer Random.Range
        // excludes its maximum, so each value falls in -50..-1 or 0..49 as world coordinates, with
        // z taken from startPoint.
        float x = 0;
        float y = 0;
        if (startPoint.x > endPoint.x)
        {
            x = Random.Range(-50, 0);
        }
        else
        {
            x = Random.Range(0, 50);
        }
        
        if (startPoint.y > endPoint.y)
        {
            y = Random.Range(-50, 0);
        }
        else
        {
            y = Random.Range(0, 50);
        }

        return new Vector3(x, y, startPoint.z);
    }

    private Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        //B(t) = P0 * (1-t)^2 + 2 * t * (1 - t) * c + P2 * t^2
        var r = (1 - t);
        // Quadratic Bernstein weights: t = 0.5 gives 0.25, 0.5 and 0.25.
        var f0 = r * r;
        var f1 = 2 * t * r;
        var f2 = t * t;
        return p0 * f0 + p1 * f1 + p2 * f2;
    }

    //获取二阶贝塞尔曲线上所有点
    //startPoint是起始点，controlPoint是中间的曲线转弯点，endPoint是结束点，segmentNum是采样率，采样率越高移动越流畅
    public Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        // With segmentNum 4, the samples are at t = 0.25, 0.5, 0.75 and 1.
        Vector3[] path = new Vector3[segmentNum];
        for (int i = 1; i <= segmentNum; i++)
        {
            float t = i / (float)segmentNum;
            Vector3 pixel = CalculateCubicBezierPoint(t, startPoint, controlPoint, endPoint);
            path[i - 1] = pixel;
        }

        return path;
    }
}
