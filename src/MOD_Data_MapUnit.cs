/*
 * Saves a map's background hierarchy, its MapConfig and a list of per-node display data into one
 * ES3 file found from the module and map keys, and rebuilds the background from that file. Save
 * copies BgRoot's position and scale into Config and rebuilds NodeShowData from
 * MOD_Data_MapNodeUnit children before writing. Load and ReLoad read the config first, because the
 * reattached root's position, scale and background sources come from it. ReLoad either hands the
 * background to the runtime map editor panel or sets the sprite itself. GetMapNodeShowData reads
 * only the node list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using System;
using System.IO;
using UnityEngine.UI;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using UnityEngine.Events;
using NPOI.Util;

public class MOD_Data_MapUnit : MOD_MonoBehaviour
{
    [ShowIf("CheckIsShowMapkeys")]
    public Transform BgRoot;

    [LabelText("地图配置")]
    public MapConfig Config = new MapConfig();

    /// <summary>
    /// 检查是否显示地图
    /// </summary>
    /// <returns></returns>
    public bool CheckIsShowMapkeys()
    {
        // Backs the ShowIf on BgRoot, so the field is shown in the inspector only outside play
        // mode.
        if (Application.isPlaying)
            return false;
        return true;
    }
    [HideInInspector]
    public List<MapNodeShowData> NodeShowData = new List<MapNodeShowData>();


    [Button("保存地图")]
    public void Save()
    {
        string url = MODHelper.GetMapRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), Config.ModuleKey, Config.MapKey);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("保存地图失败，路径为空");
            return;
        }
        if (BgRoot == null)
        {
            // Falls back to the child named "Image_Map", the same child Load deletes before
            // loading.
            BgRoot = transform.Find("Image_Map");
        }
        if (BgRoot == null)
        {
            return;
        }
        // Stored so Load and ReLoad can restore the transform after reparenting the loaded object.
        Config.BgRootLocalPos = BgRoot.localPosition;
        Config.BgRootLocalScale = BgRoot.localScale;
        // Rebuilt just before writing so the saved list matches the nodes under BgRoot now.
        CreatNodeShowData();
        // All three keys share one file: Load and ReLoad read "BigMapConfig" and "BigMap", while
        // GetMapNodeShowData reads "BigMapNodeShowData".
        ES3.Save<GameObject>("BigMap", BgRoot.gameObject, url);
        ES3.Save<MapConfig>("BigMapConfig", Config, url);
        ES3.Save<List<MapNodeShowData>>("BigMapNodeShowData", NodeShowData, url);
        CreatorHelper.ImportAsset(url);
        if (!Application.isPlaying)
            CreatPrefabAsset();
        CreatorHelper.ShowTip("保存成功");
        CreatorHelper.ModuleEditorInfo.ManualFresh();
        // Reached only on the success path; the early returns leave IsBusy as it was.
        CreatorHelper.IsBusy = false;
    }
    /// <summary>
    /// 读取
    /// </summary>
    [Button("读取地图")]
    public void Load()
    {
        string url = MODHelper.GetMapRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), Config.ModuleKey, Config.MapKey);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("加载地图失败，路径为空");
            return;
        }


        var t = transform.Find("Image_Map");
        if (t != null)
        {
            // Removed at once so the old background is gone before the loaded copy is parented
            // here.
            GameObject.DestroyImmediate(t.gameObject);
        }

        // Read into the existing Config object before the hierarchy, since the position, scale and
        // image path below come from it.
        ES3.LoadInto<MapConfig>("BigMapConfig", url, Config);
        BgRoot = ES3.Load<GameObject>("BigMap", url).transform;
        BgRoot.transform.SetParent(transform);
        BgRoot.localPosition = Config.BgRootLocalPos;
        BgRoot.localScale = Config.BgRootLocalScale;
        // As first child, the background draws beneath its later UI siblings.
        BgRoot.SetAsFirstSibling();
        if (!string.IsNullOrEmpty(Config.BgImgPath))
        {
            var s = Resources.Load<Sprite>(Config.BgImgPath);
            BgRoot.GetComponent<Image>().sprite = s;
        }
    }

    /// <summary>
    /// 地图节点显示数据
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <param name="mapKey"></param>
    /// <returns></returns>
    public static List<MapNodeShowData> GetMapNodeShowData(string moduleKey,string mapKey)
    {
        var data = new List<MapNodeShowData>();
        string url = MODHelper.GetMapRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), moduleKey, mapKey);
        // A missing file gives an empty list rather than an exception, and so does a failed load,
        // because the catch keeps the empty list.
        if (string.IsNullOrEmpty(url)|| !File.Exists(url))
        {
            Debug.LogError("加载地图失败，路径为空");
            return data;
        }
        try
        {
            data = ES3.Load<List<MapNodeShowData>>("BigMapNodeShowData", url);
        }
        catch (Exception)
        {
            Debug.LogError("读取地图节点显示数据异常"+ moduleKey + "  " + mapKey);
        }
        return data;
    }

    /// <summary>
    /// 异步读取
    /// </summary>
    public async void ReLoad(string moduleKey, string mapKey)
    {
        string url = MODHelper.GetMapRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), moduleKey, mapKey);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("加载地图失败，路径为空");
            return;
        }

        ES3.LoadInto<MapConfig>("BigMapConfig", url, Config);
        BgRoot = ES3.Load<GameObject>("BigMap", url).transform;
        BgRoot.transform.SetParent(this.transform);
        BgRoot.localPosition = Config.BgRootLocalPos;
        BgRoot.localScale = Config.BgRootLocalScale;
        BgRoot.SetAsFirstSibling();
        if (MonoSingleton<CreatorProjectManager>.HasInstance&&CreatorProjectManager.Instance.MapEditorPanel != null)
        {
            // The count is taken first and index 0 is read each pass, since reparenting removes
            // the child and shifts the rest down. With 3 children this loops 3 times, each time
            // moving whatever is first.
            int children = BgRoot.childCount;
            for (int i = 0; i < children; i++)
            {
                Transform m = BgRoot.GetChild(0);
                m.transform.SetParent(this.transform);
                m.localRotation = Quaternion.identity;
                m.localScale = Vector3.one;
                m.gameObject.AddComponent<ExposeToEditor>();
            }
            Sprite tarBgSpr = null;
            var bgImg = BgRoot.GetComponent<Image>();
            if (bgImg != null)
            {
                tarBgSpr = bgImg.sprite;
            }
            CreatorProjectManager.Instance.MapEditorPanel.SetUIBgDisplay(Config.BgImgPath, Config.MapBgRes,tarBgSpr);
            // The nodes survive because they were moved out above. Only the emptied background
            // root is destroyed, its sprite already passed to the panel.
            GameObject.DestroyImmediate(BgRoot.gameObject);
        }
        else
        {
            Image bgImg = BgRoot.GetComponent<Image>();
            Sprite tarBgSpr = null;
            if (!string.IsNullOrEmpty(Config.BgImgPath))
            {
                // A Resources sprite takes priority. The library resource is tried only if this
                // gives nothing and MapBgRes has a key. If neither gives a sprite, the Image is
                // set to null.
                tarBgSpr = Resources.Load<Sprite>(Config.BgImgPath);
               
            }
            if (tarBgSpr==null&&Config.MapBgRes!=null&&!string.IsNullOrEmpty(Config.MapBgRes.Key))
            {
                // The sprite from the callback is applied below, after the await completes.
                await ResourceLibraryHelper.GetResLoad(Config.MapBgRes, (Sprite o) =>
                {
                    tarBgSpr = o;
                });
            }
            bgImg.sprite = tarBgSpr;
        }
    }
    /// <summary>
    /// 卸载
    /// </summary>
    public void UnInstall()
    {
        if (BgRoot != null)
        {
            // Destroy is deferred to the end of the frame, unlike the immediate destroys used
            // elsewhere.
            GameObject.Destroy(BgRoot.gameObject);
        }
    }

    #region 资源绘制
    public void CreatPrefabAsset()
    {
    }
    #endregion
    public void CreatNodeShowData()
    {
        // Cleared first so repeated saves do not pile up entries. If BgRoot is null, the list
        // stays empty.
        NodeShowData.Clear();
        if (BgRoot == null)
            return;
        var list = BgRoot.GetComponentsInChildren<MOD_Data_MapNodeUnit>();
        for (int i = 0; i < list.Length; i++)
        {
            var d = new MapNodeShowData();
            var node = list[i];
            d.NodeName = GameHelper.Clone<LocalizationKeyData>(node.NodeName);
            if (node.DisplayChecks != null && node.DisplayChecks.Count > 0)
            {
                // Left at its default when a node has no checks.
                d.DisplayChecks = node.DisplayChecks.Select(o => GameHelper.Clone<BaseBranchCheck>(o)).ToList();
            }
            NodeShowData.Add(d);
        }
    }
}
