/*
 * Stores placement points for each side, grouped by how many roles stand there, plus observer
 * points, and returns the Transform for a count and slot. GetPosTransform chooses the hero or
 * enemy list and matches the entry whose Type equals the role count. For a count of four with no
 * such entry, it first builds a four-point layout from the third entry. Lookups that find no entry
 * or fall outside the point list return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleRoomNodeData : MOD_MonoBehaviour
{
    /// <summary>
    /// 英雄位置组（作为英雄人数的组成部分）
    /// </summary>
    public List<PosData> HeroPosDatas = new List<PosData>();
    /// <summary>
    /// 敌人位置组（作为敌人人数的组成部分）
    /// </summary>
    public List<PosData> EnemyPosDatas = new List<PosData>();

    /// <summary>
    /// 观察者位置
    /// </summary>
    public PosData ObserverPosDatas = new PosData
    {
        Type = ERoleCount.Observer,
    };

    public class PosData : MOD_ES3Data
    {
        /// <summary>
        /// 位置类型
        /// </summary>
        [Sirenix.OdinInspector.LabelText("人数")]
        public ERoleCount Type;
        /// <summary>
        /// 位置组
        /// </summary>
        [Sirenix.OdinInspector.LabelText("位置点")]
        public List<Transform> PosNodes = new List<Transform>();
    }

    /// <summary>
    /// 位置标识枚举
    /// </summary>
    public enum ERoleCount
    {
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,

        [Sirenix.OdinInspector.LabelText("ob位")]
        Observer = 100, //观察者（队友视角位置）
    }


    /// <summary>
    /// 获取位置
    /// </summary>
    /// <param name="roleCount">角色数量</param>
    /// <param name="index">选取哪个位置。默认系数从左到右排布</param>
    /// <param name="isHero">是否是英雄组</param>
    public Transform GetPosTransform(int roleCount, int index, bool isHero)
    {
        var pd = isHero ? HeroPosDatas : EnemyPosDatas;

        // Find returns the first entry whose enum value equals roleCount, so 3 matches
        // ERoleCount.Three, and any later entry with the same type is never used.
        var temp = pd.Find(o => (int)o.Type == roleCount);

        if (temp == null && roleCount == 4)
        {
            //如果没有4人布阵，则进行创建
            _AddFourthPosData(isHero);
            // The new entry was appended to the same list pd refers to, so this second search
            // finds it and later calls skip creation.
            temp = pd.Find(o => (int)o.Type == roleCount);
        }

        if (temp == null || index < 0 || index >= temp.PosNodes.Count)
        {
            Debug.LogError("isHero:" + isHero + "不存在角色数量" + roleCount + " 位置为:" + index + "的位置");
            return null;
        }
        return temp.PosNodes[index];
    }

    /// <summary>
    /// 获取观察者位置
    /// </summary>
    public  Transform GetObserverPosTransform(int index)
    {
        // 校验是否存在：观察位置已进行赋值，序列长度也正常，且给了index是在序列内的
        if (ObserverPosDatas != null 
           && ObserverPosDatas.PosNodes.Count > 0
           && index >= 0 && index < ObserverPosDatas.PosNodes.Count)

            return  ObserverPosDatas.PosNodes[index];

        return null;
    }

    /// <summary>
    /// 为3人布阵添加第4个位置（3人布阵取到第0:左后、1:中前、2:右后好取点，确认第4个点的坐标后进行添加）
    /// 注释里设左-右为x轴正方向
    /// </summary>
    private void _AddFourthPosData(bool isAlly)
    {
        var pd = isAlly ? HeroPosDatas : EnemyPosDatas;

        // Works only when the list holds exactly three entries and its third entry has three
        // points; that entry is picked by position, not by Type. Otherwise nothing is added and
        // the caller logs an error.
        if (pd.Count == 3 && pd[2].PosNodes.Count == 3)
        {
            Transform l = pd[2].PosNodes[0], m = pd[2].PosNodes[1], r = pd[2].PosNodes[2];

            // 前面两两距离 求解均值
            float distanceXavg = (Mathf.Abs(l.localPosition.x - m.localPosition.x) + Mathf.Abs(m.localPosition.x - r.localPosition.x)) / 2.0f;
            // Steps away from r by the average gap, in a direction set by side; enemy points at x
            // 0, 1.5 and 3 average a gap of 1.5 and give a fourth point at x 4.5.
            float target = isAlly? r.localPosition.x - distanceXavg: r.localPosition.x + distanceXavg;

            //取m的y值
            float targetY = m.localPosition.y;


            // The new point sits under l's parent with its local z set to 0.
            GameObject fourth = new GameObject("Node_3");
            fourth.transform.SetParent(l.parent);
            fourth.transform.localPosition = new Vector3(target, targetY, 0);


            // 进行存储添加
            var temp = new PosData();
            temp.Type = ERoleCount.Four;
            // 顺序就按照来添加吧（与其他的一个思路，ally友军视角的左后为0）
            temp.PosNodes = new List<Transform>();
            temp.PosNodes.Add(l);
            temp.PosNodes.Add(m);
            temp.PosNodes.Add(r);
            temp.PosNodes.Add(fourth.transform);

            if (isAlly)
                HeroPosDatas.Add(temp);
            else
                EnemyPosDatas.Add(temp);
        }
    }
}
