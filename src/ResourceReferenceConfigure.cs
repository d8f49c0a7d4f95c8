/*
 * Groups resource unit records by content type id. Older data kept one named list per category.
 * MergeOldData fills an empty ResourceMap from MergeOldUnitDatas, which maps fixed ids to those
 * same list instances, so the map and the named fields share lists. AddDataToList and
 * MergeConfigure feed records into the map's lists through _AddDataToList, which adds new keys or
 * replaces paths and never removes anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceReferenceConfigure : MOD_ES3Data
{
    public List<ResourceUnitData> BgmResUnitDatas = new List<ResourceUnitData>(); //音乐资源
    public List<ResourceUnitData> SoundResUnitDatas = new List<ResourceUnitData>(); //音效资源
    public List<ResourceUnitData> VoiceResUnitDatas = new List<ResourceUnitData>(); //语音资源

    public List<ResourceUnitData> HeadIconResUnitDatas = new List<ResourceUnitData>(); //角色头像资源
    public List<ResourceUnitData> CGResUnitDatas = new List<ResourceUnitData>(); //全局CG
    public List<ResourceUnitData> CloseUpResUnitDatas = new List<ResourceUnitData>(); //角色特写
    public List<ResourceUnitData> ItemIconResUnitDaras = new List<ResourceUnitData>(); //道具
    public List<ResourceUnitData>
        MythologicalResUnitDatas = new List<ResourceUnitData>(); //神话生物图鉴的UI组件上面的图标
    public List<ResourceUnitData> SkillIconResUnitDatas = new List<ResourceUnitData>(); //技能图标
    public List<ResourceUnitData> BuffIconResUnitDatas = new List<ResourceUnitData>(); //Buff图标 
    public List<ResourceUnitData> MagicIconResUnitDatas = new List<ResourceUnitData>(); //魔法特技演出图标
    public List<ResourceUnitData> ModuleCoverResUnitDatas = new List<ResourceUnitData>(); //模组封面图标
    public List<ResourceUnitData> RelationSkillIconDatas = new List<ResourceUnitData>(); //联动技能图标 
    public List<ResourceUnitData> CharaSprUnitDatas = new List<ResourceUnitData>(); //人物图
    public List<ResourceUnitData> MeshMapNodeIconResUnitDatas = new List<ResourceUnitData>(); //地城地图图标

    public List<ResourceUnitData> TextModSceneDatas = new List<ResourceUnitData>(); //模组文本图
    public List<ResourceUnitData> ExploreSkillDatas = new List<ResourceUnitData>(); //技能演出

    public List<ResourceUnitData> LogoDatas = new List<ResourceUnitData>(); //Logo相关界面

    public List<ResourceUnitData> OptionTipDatas = new List<ResourceUnitData>(); //选项Tips

    public List<ResourceUnitData> GameAchievementDatas = new List<ResourceUnitData>(); //游戏成就相关表现
    public List<ResourceUnitData> RoleModelAnimDatas = new List<ResourceUnitData>(); //角色动画
    public List<ResourceUnitData> ShopRoleTextureDatas =  new List<ResourceUnitData>(); //商店人物图片

    public List<ResourceUnitData> MapBgDatas = new List<ResourceUnitData>(); //地城地图背景图片
    public List<ResourceUnitData> SceneTextureDatas = new List<ResourceUnitData>();  //场景资源的贴图
    public List<ResourceUnitData> ScenePreviewDatas = new List<ResourceUnitData>(); //模组预览的图片
    public List<ResourceUnitData> ExtraAndEffectDatas = new List<ResourceUnitData>();//特效


    /// <summary>
    /// The keyed store all lookups use. It may be empty until MergeOldData runs.
    /// </summary>
    public Dictionary<int, List<ResourceUnitData>>
        ResourceMap = new Dictionary<int, List<ResourceUnitData>>();

    //把过去的数据Merge到新数据上 仅用做引用 Base&Mod 还用原来的数据
    public void MergeOldData()
    {
        // Only an empty map is filled, so a map that already has entries keeps them and the named
        // lists are not mapped in.
        if (ResourceMap.Count == 0)
        {
            ResourceMap = MergeOldUnitDatas();
        }
    }

    public Dictionary<int, List<ResourceUnitData>> MergeOldUnitDatas()
    {
        // Ids are fixed: 1–3 for the audio lists, 1001–1023 for the image and presentation lists,
        // 10001–10003 for the last three. Lists are added by reference, so records added through
        // the map also appear in the named field.
        Dictionary<int, List<ResourceUnitData>> oldResourceMap =
            new Dictionary<int, List<ResourceUnitData>>();
        oldResourceMap.Add(1, BgmResUnitDatas);
        oldResourceMap.Add(2, SoundResUnitDatas);
        oldResourceMap.Add(3, VoiceResUnitDatas);
        oldResourceMap.Add(1001, HeadIconResUnitDatas);
        oldResourceMap.Add(1002, CGResUnitDatas);
        oldResourceMap.Add(1003, CloseUpResUnitDatas);
        oldResourceMap.Add(1004, ItemIconResUnitDaras);
        oldResourceMap.Add(1005, MythologicalResUnitDatas);
        oldResourceMap.Add(1006, SkillIconResUnitDatas);
        oldResourceMap.Add(1007, BuffIconResUnitDatas
        );
        oldResourceMap.Add(1008, MagicIconResUnitDatas
        );
        oldResourceMap.Add(1009, ModuleCoverResUnitDatas
        );
        oldResourceMap.Add(1010, RelationSkillIconDatas);
        oldResourceMap.Add(1011, CharaSprUnitDatas);
        oldResourceMap.Add(1012, MeshMapNodeIconResUnitDatas);
        oldResourceMap.Add(1013, TextModSceneDatas);
        oldResourceMap.Add(1014, ExploreSkillDatas);
        oldResourceMap.Add(1015, LogoDatas);
        oldResourceMap.Add(1016, OptionTipDatas);
        oldResourceMap.Add(1017, GameAchievementDatas);
        oldResourceMap.Add(1018, RoleModelAnimDatas);
        oldResourceMap.Add(1019, ShopRoleTextureDatas);
        oldResourceMap.Add(1020, MapBgDatas);
        oldResourceMap.Add(1021, SceneTextureDatas);
        oldResourceMap.Add(1022, ScenePreviewDatas);
        oldResourceMap.Add(1023, ExtraAndEffectDatas);
        // These fields are declared after this method, but field initializers run before any
        // method call, so they are not null here.
        oldResourceMap.Add(10001, EffectResUnitDatas); //不使用effectUnits
        oldResourceMap.Add(10002, RoleModelUnitDatas); //不使用spinemodel
        oldResourceMap.Add(10003, SpecUnitDatas);
        return oldResourceMap; 
    }
    
    public List<ResourceUnitData> EffectResUnitDatas = new List<ResourceUnitData>(); //特效
    public List<ResourceUnitData> RoleModelUnitDatas = new List<ResourceUnitData>(); //角色特殊表现
    public List<ResourceUnitData> SpecUnitDatas = new List<ResourceUnitData>(); //角色特殊表现


    public List<ResourceUnitData> GetResourceUnitDatas(int contentTypeId)
    {
        // A non-positive id gets a fresh list that is not stored, so anything added to it is lost.
        if (contentTypeId <= 0)
        {
            return new List<ResourceUnitData>();
        }

        // An unknown positive id inserts an empty list, so even a lookup grows the map.
        if (!ResourceMap.ContainsKey(contentTypeId))
        {
            ResourceMap.Add(contentTypeId, new List<ResourceUnitData>());
        }

        return ResourceMap[contentTypeId];
    }

    public void AddDataToList(int contentTypeId, List<ResourceUnitData> unitDatas)
    {
        // Same check as in GetResourceUnitDatas, but this path logs the error.
        if (contentTypeId <= 0)
        {
            Debug.LogError("错误的资源ID类型");
            return;
        }

        List<ResourceUnitData> resourceUnitData = GetResourceUnitDatas(contentTypeId);
        _AddDataToList(resourceUnitData, unitDatas);
    }

    // 不会有删除资源
    public void MergeConfigure(ResourceReferenceConfigure addConfigure)
    {
        // Only the other configure's ResourceMap is read, so its named lists contribute only if
        // its map was filled. Keys not already present gain a list here.
        foreach (var config in addConfigure.ResourceMap)
        {
            _AddDataToList(GetResourceUnitDatas(config.Key), config.Value);
        }
    }

    /// <summary>
    /// Each incoming record is handled this way: same key and path is skipped as a duplicate; same
    /// key with a different path overwrites the existing Path; no key match is appended. Appends
    /// wait until every incoming record has been compared, so records in one batch are never
    /// matched against each other. Example: origin [A:p1], added [A:p2, B:q, B:r] gives A:p2, B:q,
    /// B:r.
    /// </summary>
    private void _AddDataToList(List<ResourceUnitData> orginDatas, List<ResourceUnitData> addDatas)
    {
        List<int> needAdd = new List<int>();
        bool needRepalce = false;

        for (int i = 0; i < addDatas.Count; i++)
        {
            var addData = addDatas[i];
            // Reset for each incoming record; any key match below clears it.
            needRepalce = true;
            for (int j = 0; j < orginDatas.Count; j++)
            {
                var originData = orginDatas[j];

                if (originData.Key == addData.Key && originData.Path == addData.Path)
                {
                    GameHelper.MyDebug("出现重复的资源添加 key:" + originData.Key + " Path" + originData.Path);
                    needRepalce = false;
                    break;
                }
                else if (originData.Key == addData.Key)
                {
                    GameHelper.MyDebug("出现资源替换 key:" + originData.Key + " OldPath: "
                                       + originData.Path + "=> NewPath: " +
                                       addData.Path);
                    // The existing record object is changed in place, so every list holding it
                    // sees the new path.
                    originData.Path = addData.Path; //替换Path对应的内容
                    needRepalce = false;
                    break;
                }
            }

            if (needRepalce)
            {
                needAdd.Add(i);
            }
        }

        for (int i = 0; i < needAdd.Count; i++)
        {
            orginDatas.Add(addDatas[needAdd[i]]);
        }
    }
}
