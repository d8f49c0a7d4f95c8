/*
 * Holds a room's branch nodes in one of two forms: a plain Transform list matched by position, or
 * DesignRooBranchData entries matched by their Index field. ActiveBranch hides every non-matching
 * branch in both lists and then enables the chosen node. GetArtMapNode gathers components of one
 * type from the Common node and the chosen branch, inactive children included. CheckIsShowBranchs
 * and CheckIsShowBranchDatas decide which list the inspector shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering.Universal;
/// <summary>
/// The inspector conditions tie the fields together: CanLoopActive shows only when Checks has
/// entries, IsJoinCheck shows only when Checks is empty, and Checks shows when it has entries or
/// IsJoinCheck is set.
/// </summary>
[LabelText("分支数据")]
public class DesignRooBranchData : MOD_ES3Data
{
    [LabelText("分支索引")]
    public int Index;
    [LabelText("可重复激活")]
    [ShowIf("@Checks!=null&&Checks.Count>0")]
    public bool CanLoopActive = false;
    [LabelText("参与切换检测")]
    [ShowIf("@Checks==null||Checks.Count==0")] 
    public bool IsJoinCheck = false;
    [LabelText("分支节点")]
    public Transform Node;
    [LabelText("检测条件")]
    [ShowIf("@(Checks!=null&&Checks.Count>0)||IsJoinCheck==true")]
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
}

[LabelText("房间分支配置")]
public class MapRoomDesignRoot : MOD_MonoBehaviour
{
    #region 选择物体
    [LabelText("通用分支")]
    public Transform Common;
    [LabelText("分支列表")]
    [ShowIf("CheckIsShowBranchs")]
    public List<Transform> Branchs = new List<Transform>();

    [LabelText("分支列表")] 
    [ShowIf("CheckIsShowBranchDatas")] 
    public List<DesignRooBranchData> BranchDatas = new List<DesignRooBranchData>();
    /// <summary>
    /// 激活制定分支
    /// </summary>
    /// <param name="index"></param>
    public void ActiveBranch(int index)
    {
        GameObject tarObj = null;
        if (Branchs != null)
        {
            for (int i = 0; i < Branchs.Count; i++)
            {
                if (Branchs[i] == null)
                {
                    Debug.LogError(this.gameObject.transform.parent.gameObject.name + "存在空的分支:" + index);
                    continue;
                }

                // The matching branch is remembered and skipped rather than hidden, so it is not
                // turned off before being turned on below.
                if (i == index)
                {
                    tarObj = Branchs[i].gameObject;
                    continue;
                }
                Branchs[i].gameObject.SetActive(false);
            }
        }
        if (BranchDatas != null)
        {
            for (var i = 0; i < BranchDatas.Count; i++)
            {
                if (BranchDatas[i] == null || BranchDatas[i].Node == null)
                {
                    Debug.LogError(this.gameObject.transform.parent.gameObject.name + "存在空的分支:" + index);
                    continue;
                }
                
                // Matching is by the Index field, not list position. If several entries share an
                // Index, the last non-null one is enabled and the earlier ones keep their current
                // state.
                if (BranchDatas[i].Index == index)
                {
                    tarObj = BranchDatas[i].Node.gameObject;
                    continue;
                }
                BranchDatas[i].Node.gameObject.SetActive(false);
            }
        }
        // If nothing matches, every branch ends up hidden. If both lists match, the BranchDatas
        // node wins and the Branchs match keeps its previous state.
        if (tarObj != null)
        {
            tarObj.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 获取指定美术地图节点
    /// </summary>
    /// <param name="index"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<T> GetArtMapNode<T>(int index, bool includeCommon = true) where T : Component
    {
        List<T> res = new List<T>();
        if (Common != null && includeCommon)
        {
            res.AddRange(Common.GetComponentsInChildren<T>(true).ToList());
        }
        // Guards against reading past the end. With three branches and index 3, the list is
        // skipped.
        if (Branchs != null && index < Branchs.Count)
        {
            res.AddRange(Branchs[index].GetComponentsInChildren<T>(true).ToList());
        }

        if (BranchDatas != null)
        {
            // List.Find returns the first entry with this Index.
            DesignRooBranchData tarData = BranchDatas.Find((o) => { return o.Index == index; });
            if (tarData != null && tarData.Node != null)
            {
                res.AddRange(tarData.Node.GetComponentsInChildren<T>(true).ToList());
            }
        }

        return res;
    }
    /// <summary>
    /// 获取指定类型美术地图节点
    /// </summary>
    /// <returns></returns>
    public List<T> GetArtMapNode<T>() where T : Component
    {
        List<T> res = new List<T>();
        if (Common != null)
        {
            res.AddRange(Common.GetComponentsInChildren<T>(true).ToList());
        }

        return res;
    }
    /// <summary>
    /// 检测能否显示分支
    /// </summary>
    /// <returns></returns>
    public bool CheckIsShowBranchs()
    {
        bool res = false;
        if (Branchs == null)
        {
            return res;
        }

        // Branchs are shown only while BranchDatas is empty. For example, two Branchs and zero
        // BranchDatas gives true.
        res = (BranchDatas == null || BranchDatas.Count == 0) && Branchs.Count > 0;
        return res;
    }
    /// <summary>
    /// 检测是否显示BranchDatas
    /// </summary>
    /// <returns></returns>
    public bool CheckIsShowBranchDatas()
    {
        if (Branchs == null)
        {
            return true;
        }

        // BranchDatas are shown whenever Branchs is null or empty. When both lists have entries,
        // neither check passes and neither list is shown.
        return Branchs.Count == 0;
    }
    #endregion
}
