/*
 * Holds battle action definitions in two places: a table of common skills keyed by action type,
 * each with its own action list, and a flat list of special actions for NPCs. Instance loads and
 * clones the asset at Config/BattleSkillActionConfig on first access. GetConfigData then finds one
 * action by its numeric id across both collections.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;


public class BattleSkillActionConfig : SerializedScriptableObject
{
    //数据实例
    public static BattleSkillActionConfig _instance;

    public static BattleSkillActionConfig Instance
    {
        get
        {
            if (_instance == null)
                Reload();
            return _instance;
        }
    }

    public static void Reload()
    {
        BattleSkillActionConfig tempConfig = Resources.Load<BattleSkillActionConfig>("Config/BattleSkillActionConfig");
        if (tempConfig != null)
        {
            // Cloning keeps runtime changes to the tables off the asset itself.
            _instance = Instantiate(tempConfig);
        }
    }

    [LabelText("通用技能行为配置")]
    public Dictionary<EBattleActionType, BattleSkillConfigData> CommonSkillTable = new Dictionary<EBattleActionType, BattleSkillConfigData>();

    [LabelText("特殊技能行为配置（用于NPC特殊技能）")]
    public List<BattleActionConfigData> SpecialitySkillActionList = new List<BattleActionConfigData>();

    public class BattleSkillConfigData
    {
        //P 技能栏图标
        [LabelText("技能栏图标")]
        public Sprite SkillIcon;

        [LabelText("技能多语言key")] public string SkillNameLoc;

        [LabelText("具体行为配置")]
        public List<BattleActionConfigData> ActionList = new List<BattleActionConfigData>();
    }

    public class BattleActionConfigData
    {
        [LabelText("技能id")] public int Id;
        [LabelText("技能名")] public string NameLoc;
        [LabelText("技能描述")] public string DescLoc;
        [LabelText("绑定技能")] public GamePlayEvent.EExploreSkill Skill;
        [LabelText("检定难度")] public EDiceResult DiceResult;
        [LabelText("目标类型")] public ETargetSelect TargetType;
    }

    /// <summary>
    /// Searches every common skill's action list first, then the special list, and returns the
    /// first action whose Id matches, or null when none does. If the same id appears in both
    /// places, the common entry wins; among common skills the order follows dictionary enumeration.
    /// </summary>
    public BattleSkillActionConfig.BattleActionConfigData GetConfigData(int id)
    {
        //通用技能里查找
        if (CommonSkillTable != null)
        {
            foreach (var battleSkillConfigData in CommonSkillTable)
            {
                if (battleSkillConfigData.Value.ActionList != null)
                {
                    var curData = battleSkillConfigData.Value.ActionList.Find(o => o.Id == id);
                    if (curData != null)
                    {
                        return curData;
                    }
                }
            }
        }
        //特殊技能里查找
        if (SpecialitySkillActionList != null)
        {
            var curData = SpecialitySkillActionList.Find(o => o.Id == id);
            if (curData != null)
            {
                return curData;
            }
        }
        return null;

    }


}
