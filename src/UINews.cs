/*
 * Builds ordered lists of change records, each carrying a localized title and description text.
 * Each Creat method of ChangeInfoData constructs one BaseChangeData subtype, sets its EChangeType
 * and payload, calls CreatChangeDec to resolve the text, and appends it to Datas, so records keep
 * call order. SetDefaultTitleStr fills the group title from a change type, and GetShowMaskTipsData
 * scans records for flagged CurrentSan and CurrentHp changes. ItemChange and ClueChange resolve
 * their text from item data and the current chapter's clue configs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GamePlayEvent;
using GamePlayEvent.Record;
using UnityEngine;
using UnityEngine.EventSystems;
using Sequence = DG.Tweening.Sequence;
using MOD;

public class ChangeInfoData
{
    public string TitleStr;

    public EChangeType TitleType;

    public bool Triggered;

    /// <summary>
    /// Filled only by the Creat methods, one record per call except CreatTaskChangeData, which adds
    /// one per task.
    /// </summary>
    public List<BaseChangeData> Datas = new List<BaseChangeData>();

    public void CreatItemData(int itemId, bool isDestory = false)
    {
        ItemChange itemData = new ItemChange();
        itemData.Type = EChangeType.Item;
        itemData.ItemId = itemId;
        itemData.IsDestory = isDestory;
        // CreatChangeDec runs after the payload fields are set because subtypes read them;
        // ItemChange, for instance, reads ItemId and IsDestory to build title and DecStr.
        itemData.CreatChangeDec();
        Datas.Add(itemData);
    }

    public void CreatClueData(string clueKey)
    {
        ClueChange clueData = new ClueChange();
        clueData.Type = EChangeType.Clue;
        clueData.ClueKey = clueKey;
        clueData.CreatChangeDec();
        Datas.Add(clueData);
    }

    /// <summary>
    /// Same as CreatClueData but builds a RuleModuleClueChange; it is still typed Clue, so
    /// SetDefaultTitleStr gives both the same title.
    /// </summary>
    public void CreatRuleModuleClueData(string clueKey)
    {
        RuleModuleClueChange clueData = new RuleModuleClueChange();
        clueData.Type = EChangeType.Clue;
        clueData.ClueKey = clueKey;
        clueData.CreatChangeDec();
        Datas.Add(clueData);
    }

    public void CreatAttrData(EHeroAttribute attrType, int upVaule, int nextVaule, string titleStr = "")
    {
        RoleAttrChange attrData = new RoleAttrChange();
        attrData.Type = EChangeType.Attr;
        attrData.AttrType = attrType;
        attrData.UpVaule = upVaule;
        attrData.NextVaule = nextVaule;
        attrData.CreatChangeDec();
        Datas.Add(attrData);
    }

    /// <summary>
    /// Extra-attribute records are typed Attr like CreatAttrData, so both share one default title,
    /// and these RoleExtraChange records are the only ones GetShowMaskTipsData inspects.
    /// </summary>
    public void CreatExtraData(ERoleExtraAttribute extraType, int upVaule, int nextVaule, string titleStr = "")
    {
        RoleExtraChange exData = new RoleExtraChange();
        exData.Type = EChangeType.Attr;
        exData.ExtraType = extraType;
        exData.UpVaule = upVaule;
        exData.NextVaule = nextVaule;
        exData.CreatChangeDec();
        Datas.Add(exData);
    }

    public void CreatSkillData(GamePlayEvent.EExploreSkill skillType, int upVaule, int nextVaule, string titleStr = "")
    {
        SkillChange skillChnage = new SkillChange();
        skillChnage.Type = EChangeType.Skill;
        skillChnage.SkillType = skillType;
        skillChnage.UpVaule = upVaule;
        skillChnage.NextVaule = nextVaule;
        skillChnage.CreatChangeDec();
        Datas.Add(skillChnage);
    }

    public void CreatSpecData(int specId)
    {
        SpecAddChange spec = new SpecAddChange();
        spec.Type = EChangeType.Speciality;
        spec.SpecId = specId;
        spec.CreatChangeDec();
        Datas.Add(spec);
    }

    public void CreatSkillGrowData(GamePlayEvent.EExploreSkill skillType, int changeVaule)
    {
        SkillGrowChange skillChange = new SkillGrowChange();
        skillChange.SkillType = skillType;
        skillChange.GrowVaule = changeVaule;
        skillChange.Type = EChangeType.SkillGrow;
        skillChange.CreatChangeDec();
        Datas.Add(skillChange);
    }

    public void CreatMagicGetData(int magicId)
    {
        MagicGetChange magicGet = new MagicGetChange();
        magicGet.Type = EChangeType.MagicGet;
        magicGet.magicId = magicId;
        magicGet.CreatChangeDec();
        Datas.Add(magicGet);
    }

    public void CreatBuffData(int buffId, bool isRemove)
    {
        BuffChangeData buff = new BuffChangeData();
        buff.Type = EChangeType.Buff;
        buff.BuffId = buffId;
        buff.IsRemove = isRemove;
        buff.CreatChangeDec();
        Datas.Add(buff);
    }

    public void CreatAPData(int upCost, int nextCost)
    {
        RuleAPChangeData buff = new RuleAPChangeData();
        buff.Type = EChangeType.RuleActionPower;
        buff.upCost = upCost;
        buff.nextCost = nextCost;
        buff.CreatChangeDec();
        Datas.Add(buff);
    }
    //触发概念性特质变化文本类
    public void CreateConceptTraitTriggerData(int traitId)
    {
        ConceptTraitTriggerShowData conceptTrait = new ConceptTraitTriggerShowData();
        conceptTrait.Type = EChangeType.Speciality;
        conceptTrait.TraitId = traitId;
        conceptTrait.CreatChangeDec();
        Datas.Add(conceptTrait);
    }
    //触发实体化特质变化文本类
    public void CreateSpecialTraitTriggerData(SpecialTraitTriggerShowData.ESpecialEffectType type, int buffId, int traitId)
    {
        SpecialTraitTriggerShowData specialTrait = new SpecialTraitTriggerShowData();
        specialTrait.Type = EChangeType.Speciality;
        specialTrait.EffectType = type;
        specialTrait.BuffId = buffId;
        specialTrait.TraitId = traitId;
        specialTrait.CreatChangeDec();
        Datas.Add(specialTrait);
    }
    //创建任务文本类
    public void CreatTaskChangeData(List<SaveTaskChainOption.TaskData> taskList)
    {
        // An empty list adds nothing; each task gets its own record, logged with the text its
        // CreatChangeDec produced.
        foreach (SaveTaskChainOption.TaskData data in taskList)
        {
            TaskChange taskChange = new TaskChange();
            taskChange.taskData = data;
            taskChange.Type = EChangeType.Task;
            taskChange.CreatChangeDec();
            Debug.Log("任务: " + taskChange.DecStr.InputText);
            Datas.Add(taskChange);
        }
    }

    /// <summary>
    /// Maps a change type to a localized group title; Skill and SkillGrow use the same key, and a
    /// type missing from the switch leaves TitleStr unchanged.
    /// </summary>
    public void SetDefaultTitleStr(EChangeType type)
    {
        switch (type)
        {
            case EChangeType.Attr:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("人物属性变化");
                break;
            case EChangeType.Clue:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("线索信息变更");
                break;
            case EChangeType.Skill:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("人物技能变化");
                break;
            case EChangeType.Item:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("道具信息变化");
                break;
            case EChangeType.Speciality:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("人物特质变化");
                break;
            case EChangeType.SkillGrow:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("人物技能变化");
                break;
            case EChangeType.MagicGet:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("人物法术变化");
                break;
            case EChangeType.Buff:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("人物Buff变化");
                break;
            case EChangeType.RuleActionPower:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("规则模组行动力变化");
                break;
            case EChangeType.Task:
                TitleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("任务变化");
                break;
        }
    }

    /// <summary>
    /// Returns one code per flagged RoleExtraChange, 1 for CurrentSan and 2 for CurrentHp, in Datas
    /// order, skipping other records. Example: a flagged CurrentHp record followed by a flagged
    /// CurrentSan record gives [2, 1]; with no flagged records the result is an empty list, not
    /// null.
    /// </summary>
    public List<int> GetShowMaskTipsData()
    {
        List<int> ears = new List<int>();
        for (int i = 0; i < Datas.Count; i++)
        {
            RoleExtraChange item = Datas[i] as RoleExtraChange;
            if (item != null && item.IsShowTipsMask && item.ExtraType == ERoleExtraAttribute.CurrentSan)
            {
                ears.Add(1);
            }
            if (item != null && item.IsShowTipsMask && item.ExtraType == ERoleExtraAttribute.CurrentHp)
            {
                ears.Add(2);
            }
        }
        return ears;
    }
}
/// <summary>
/// Base record whose subtypes override CreatChangeDec to fill title and DecStr from their own
/// fields; the base version does nothing, so the subtypes' base calls add no work.
/// </summary>
public class BaseChangeData
{
    public EChangeType Type;

    public LocalizationKeyData title;

    public LocalizationKeyData DecStr;

    /// <summary>
    /// Rich-text format string with one argument slot wrapped in a color tag; protected so subtypes
    /// can format with it.
    /// </summary>
    protected string _colorForMatStr = "<color=#1E90FF>{0}</color>";
    public virtual void CreatChangeDec()
    {
    }
}

public class ItemChange : BaseChangeData
{
    public int ItemId;

    public bool IsDestory;

    /// <summary>
    /// The title depends only on IsDestory, and DecStr takes the ItemName of the item looked up by
    /// ItemId.
    /// </summary>
    public override void CreatChangeDec()
    {
        base.CreatChangeDec();
        ItemData itemD = Singleton<ResManager>.Instance.ItemFactory.Find(ItemId);
        if (!IsDestory)
        {
            title = new LocalizationGlobalKeyData
            {
                TarKey = "获得物品",
                InputText = "获得物品"
            };
        }
        else
        {
            title = new LocalizationGlobalKeyData
            {
                TarKey = "销毁物品",
                InputText = "销毁物品"
            };
        }
        DecStr = itemD.ItemName;
    }
}
public class ClueChange : BaseChangeData
{
    public string ClueKey;

    public LocalizationKeyData ClueDes;

    /// <summary>
    /// Searches the current chapter's clue configs in order and uses the first entry whose key
    /// matches. With no match only a log is written, and title, DecStr and ClueDes keep their
    /// default values.
    /// </summary>
    public override void CreatChangeDec()
    {
        base.CreatChangeDec();
        TrackClueConfig clueConfig = null;
        List<TrackClueConfig> trackClueConfigs = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueConfigs;
        for (int i = 0; i < trackClueConfigs.Count; i++)
        {
            TrackClueConfig item = trackClueConfigs[i];
            if (item.ClueKey == ClueKey)
            {
                clueConfig = item;
                break;
            }
        }
        if (clueConfig == null)
        {
            Debug.Log("线索KEY异常： " + ClueKey);
        }
        else
        {
            title = new LocalizationGlobalKeyData
            {
                TarKey = "记录线索",
                InputText = "记录线索"
            };
            DecStr = clueConfig.Localization_Name;
            ClueDes = clueConfig.Localization_Des;
        }
    }
}
