/*
 * Fires a random number of copies of EmitObj from this object's position and steers each one
 * toward Target until it arrives, then recycles it. Emit starts Run, which spawns the copies with
 * random pauses between them. Each copy gets an EmissionElement whose own coroutine, run on this
 * behaviour, moves it. When a copy arrives, its callback stops the coroutine, recycles the object
 * and drops the element from _cacheList. Every element holds the same EmissionData reference, so
 * changing Data affects copies already in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class FXEmissionAbsorb : Sirenix.OdinInspector.SerializedMonoBehaviour
{
    public class EmissionData
    {
        [Sirenix.OdinInspector.LabelText("初始速度")]
        public float OrginSpeed = 0.6f;

        [Sirenix.OdinInspector.LabelText("加速度")]
        public float AddSpeed = 0.3f;

        [Sirenix.OdinInspector.LabelText("速度限制")]
        public Vector2 SpeedLimit = new Vector2(0.6f, 1.2f);

        [Sirenix.OdinInspector.LabelText("跟踪能力")]
        public float NavAbility = 4f;

        [Sirenix.OdinInspector.LabelText("结束距离")]
        public float CheckDis = 0.05f;
    }

    public class EmissionElement
    {
        public GameObject Obj;
        public GameObject Target;
        public EmissionData Data;
        public Coroutine Cor;

        public IEnumerator Run(UnityAction overCallback)
        {
            var orginSpeed = Data.OrginSpeed;
            while (true)
            {
                // Speed grows by AddSpeed per second and is clamped to SpeedLimit. With the
                // defaults it goes from 0.6 to the 1.2 cap in two seconds.
                orginSpeed = Mathf.Clamp(orginSpeed + Data.AddSpeed * Time.deltaTime, Data.SpeedLimit.x, Data.SpeedLimit.y);
                Obj.transform.transform.position += Obj.transform.forward * orginSpeed * Time.deltaTime;
                // Forward is blended toward the vector pointing at the target by
                // deltaTime*NavAbility, about 0.067 per frame at 60 fps with NavAbility 4. That
                // vector is not normalized, so a distant target turns the heading faster.
                Obj.transform.forward = Vector3.Lerp(Obj.transform.forward, -(Obj.transform.position - Target.transform.position), Time.deltaTime * Data.NavAbility);
                if (Vector3.Distance(Obj.transform.position, Target.transform.position) < Data.CheckDis)
                {
                    break;
                }
                yield return null;
            }
            // The callback runs one frame after arrival.
            yield return null;
            overCallback?.Invoke();
        }
    }

    public GameObject EmitObj;
    public GameObject Target;

    [Sirenix.OdinInspector.LabelText("随机数量")]
    public Vector2Int NumRange;

    [Sirenix.OdinInspector.LabelText("随机间隔")]
    public Vector2 RandomInterval;

    public EmissionData Data;

    private List<EmissionElement> _cacheList = new List<EmissionElement>();

    [Sirenix.OdinInspector.Button("发射")]
    public void Emit()
    {
        StartCoroutine(Run());
    }

    public IEnumerator Run()
    {
        // The integer overload of Random.Range excludes its maximum, so a NumRange of (2,5) yields
        // 2 to 4 copies.
        var randCount = UnityEngine.Random.Range(NumRange.x, NumRange.y);
        for (int i = 0; i < randCount; i++)
        {
            var source = GameObject.Instantiate(EmitObj);
            source.SetActive(true);
            var element = new EmissionElement();
            source.transform.position = this.gameObject.transform.position;
            element.Obj = source;
            element.Target = Target;
            element.Data = Data;
            // A random 0 to 359 degree z angle is added to this object's local rotation and
            // applied to world up, which spreads the launch directions around the z axis.
            element.Obj.transform.forward = Quaternion.Euler(this.gameObject.transform.localEulerAngles + new Vector3(0, 0, UnityEngine.Random.Range(0, 360))) * new Vector3(0, 1, 0);
            _cacheList.Add(element);
            element.Cor = StartCoroutine(element.Run(() =>
            {
                ClearObj(element);
                _cacheList.Remove(element);
            }));

            var randTime = UnityEngine.Random.Range(RandomInterval.x, RandomInterval.y);
            // A zero or negative interval spawns the next copy in the same frame.
            if (randTime > 0)
            {
                yield return new WaitForSeconds(randTime);
            }
        }
    }

    public void ClearObj(EmissionElement element)
    {
        if (element == null) return;
        StopCoroutine(element.Cor);
        element.Obj.transform.Recycle(false);
    }
}
