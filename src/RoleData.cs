/*
 * Holds one character's saved data and works out display and combat values from it, trying
 * per-role overrides first, then the character config, then an empty or null result.
 * LoadConfigData builds a fresh role from a config id. It sets ConfigId, resolves ConfigData and
 * Career through ReloadConfigData, then fills currencies, attributes, pools, name, skills, bag
 * items, base weapon, battle skills and magic skills in that order. Most derived getters, such as
 * Dodge, Speed, AddDamage and GoodAtSkills, recompute from the attribute dictionary and config on
 * every read. The mythical item methods add at most one entry per price grade to
 * RoleMythicalItemDatas and charge the hall's space points on unlock.
 */
using System;
using System.Collections.Generic;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using System.Linq;
using Battlehub.RTEditor;
using Game;
using Game.Role.AI;
using Game.SkillData;
using Task = System.Threading.Tasks.Task;

public partial class RoleData : MOD_ES3Data
{
    public int Id = 0;

    /// <summary>
    /// Virtual alias over Id; GetConfig and LoadConfigData go through this property, so an override
    /// changes which config is looked up.
    /// </summary>
    public virtual int ConfigId
    {
        get { return Id; }
        set { Id = value; }
    }

    public bool IsCustomRole;

    /// <summary>
    /// Excluded from saving, so the battle role link has to be set again at runtime after a load.
    /// </summary>
    [ES3NonSerializable]
    public BattleRole Role;

    /// <summary>
    /// Also excluded from saving; ReloadConfigData or LoadConfigData fills it again from ConfigId.
    /// </summary>
    [ES3NonSerializable]
    public CharacterData ConfigData;

    [Sirenix.OdinInspector.LabelText("角色隐藏状态")]
    public ERoleHideState HideState = ERoleHideState.None;

    #region 基础属性

    /// <summary>
    /// Legacy model path; when it is non-empty, the ModelRes getter converts it into
    /// Custom_ModelReference.
    /// </summary>
    [ObsoleteField]
    public string Custom_ModelRes;

    /// <summary>
    /// Legacy icon path; the HeadIcon getter converts it into Custom_IconReference the same way.
    /// </summary>
    [ObsoleteField]
    public string Custom_HeadIcon;

    [Sirenix.OdinInspector.LabelText("人物模型名称")]
    public string Custom_RoleModelName;

    [Sirenix.OdinInspector.LabelText("模型资源路径索引")]
    public PrefabResoureReference ModelRes
    {
        // The getter has a side effect: on the first read with a legacy path and no usable
        // reference, it stores the converted reference so later reads skip the conversion.
        get
        {
            if (!string.IsNullOrEmpty(Custom_ModelRes))
            {
                if (Custom_ModelReference == null || string.IsNullOrEmpty(Custom_ModelReference.Key))
                {
                    Custom_ModelReference = ResourceLibraryHelper.OldPathToNewReference(
                        Custom_ModelRes,
                        EPrefabReferenceType.RoleModel);
                }
            }

            // A reference counts as usable only if it is non-null with a non-empty Key; otherwise
            // the config's model path is used, and null is returned when there is no config.
            if (Custom_ModelReference != null && !string.IsNullOrEmpty(Custom_ModelReference.Key))
            {
                return Custom_ModelReference;
            }

            if (ConfigData != null)
            {
                return ConfigData.ModelPathReference;
            }

            return null;
        }
    }

    public PrefabResoureReference Custom_ModelReference;

    [Sirenix.OdinInspector.LabelText("人物头像资源索引")]
    public TextureResourceReference HeadIcon
    {
        // Priority is the override avatar, then the custom or migrated icon, then the role model's
        // default head icon, then null.
        get
        {
            if (OverrideAvatarReference != null && !string.IsNullOrEmpty(OverrideAvatarReference.Key))
            {
                return OverrideAvatarReference;
            }
            
            // Conversion runs only while Custom_IconReference is missing or has an empty Key, so
            // an existing custom reference is never overwritten by the legacy path.
            if (!string.IsNullOrEmpty(this.Custom_HeadIcon))
            {
                if (Custom_IconReference == null || string.IsNullOrEmpty(Custom_IconReference.Key))
                {
                    Custom_IconReference = ResourceLibraryHelper.OldPathToNewReference(
                        Custom_HeadIcon,
                        ETextureReferenceType.HeadIcon);
                }
            }

            if (Custom_IconReference != null && !string.IsNullOrEmpty(Custom_IconReference.Key))
            {
                return Custom_IconReference;
            }

            // Needs a live Role with a Model, so after a load and before Role is set, this
            // fallback is skipped.
            if (Role != null && Role.Model != null)
            {
                var defaultAvatar = Role.Model.GetDefaultHeadIconData();
                if (defaultAvatar != null)
                {
                    return defaultAvatar.IconResference;
                }
            }

            return null;
        }
    }

    public TextureResourceReference Custom_IconReference;
    
    //打印机打印的头像
    public TextureResourceReference OverrideAvatarReference;

    public string Custom_Name;
    public string Custom_Name_Key;
    public LocalizationKeyData Custom_Name_KeyData;

    public string RandomNameKey;

    [ES3NonSerializable]
    public CareerData Career;

    [Sirenix.OdinInspector.LabelText("职业相关解锁记录")]
    public CareerUnlockRecord CareerUnlockRecord;

    public string Custom_CareerName;
    public LocalizationKeyData Custom_CareerNameKeyData;

    public int Custom_ProfessionId;

    public string Name
    {
        // An NPC record flagged IsNoVisibleName masks the name as "???" ahead of every other
        // source, including custom names.
        get
        {
            if (Role != null)
            {
                if (Role.Model != null)
                {
                    if (Role.Model.MapModel != null)
                    {
                        if (Role.Model.MapModel.Npc != null &&
                            Role.Model.MapModel.Npc.CurrentRecordData != null &&
                            Role.Model.MapModel.Npc.CurrentRecordData.NpcRecord != null &&
                            Role.Model.MapModel.Npc.CurrentRecordData.NpcRecord.IsNoVisibleName)
                        {
                            return "???";
                        }
                    }
                }
            }
            
            if (Custom_Name_KeyData != null && !string.IsNullOrEmpty(Custom_Name_KeyData.TargetKey))
            {
                return Custom_Name_KeyData.GetValue();
            }

            // With a plain Custom_Name set, NameKeyData is asked first; if it yields non-empty
            // InputText, its localized value wins over the raw text.
            if (!string.IsNullOrEmpty(Custom_Name))
            {
                if (!string.IsNullOrEmpty(NameKeyData.InputText))
                {
                    return NameKeyData.GetValue();
                }

                return Custom_Name;
            }

            if (ConfigData != null)
            {
                // Pool-named characters look up the key picked into RandomNameKey by
                // LoadConfigData; before a key is picked, the lookup is made with an empty key.
                if (ConfigData.UseNamePool)
                {
                    return Singleton<LocalizationHandler>.Instance.GetValue(GameHelper.GetI2Key(RandomNameKey), "");
                }
                else
                {
                    return ConfigData.CharacterName.GetValue();
                }
            }

            return "";
        }
    }

    public LocalizationKeyData NameKeyData
    {
        // Most branches write into the one shared _cacheNameKeyData and return it, so every caller
        // receives the same object, and each read overwrites what an earlier caller holds.
        get
        {
            if (Role != null)
            {
                if (Role.Model != null)
                {
                    if (Role.Model.MapModel != null)
                    {
                        if (Role.Model.MapModel.Npc != null &&
                            Role.Model.MapModel.Npc.CurrentRecordData != null &&
                            Role.Model.MapModel.Npc.CurrentRecordData.NpcRecord != null &&
                            Role.Model.MapModel.Npc.CurrentRecordData.NpcRecord.IsNoVisibleName)
                        {
                            _cacheNameKeyData.TargetKey = "???";
                            _cacheNameKeyData.InputText = "???";
                            return _cacheNameKeyData;
                        }
                    }
                }
            }
            // Custom_Name_Key takes precedence over Custom_Name_KeyData and the config; both
            // TargetKey and InputText are set to the key.
            if (!string.IsNullOrEmpty(Custom_Name_Key))
            {
                _cacheNameKeyData.TargetKey = Custom_Name_Key;
                _cacheNameKeyData.InputText = Custom_Name_Key;
            }
            else
            {
                // Custom_Name_KeyData is returned directly only when its InputText is non-empty;
                // otherwise the lookup falls through to the config.
                if (Custom_Name_KeyData != null)
                {
                    if (!string.IsNullOrEmpty(Custom_Name_KeyData.InputText))
                    {
                        return Custom_Name_KeyData;
                    }
                }

                if (ConfigData != null)
                {
                    if (ConfigData.UseNamePool)
                    {
                        _cacheNameKeyData.TargetKey = RandomNameKey;
                        _cacheNameKeyData.InputText = RandomNameKey;
                    }
                    else
                    {
                        // The config's own key object is returned as it is; the cache is not
                        // pointed at it, so writes to the cache never reach the config.
                        return ConfigData.CharacterName;
                    }
                }
                else if (!string.IsNullOrEmpty(Custom_Name))
                {
                    _cacheNameKeyData.TargetKey = "";
                    _cacheNameKeyData.InputText = Custom_Name;
                }
            }

            // If no branch above wrote to the cache, it is returned holding whatever an earlier
            // call left in it.
            return _cacheNameKeyData;
        }
    }

    /// <summary>
    /// 角色描述
    /// </summary>
    public string Des
    {
        // Empty string when no config is loaded; otherwise the config's localized description.
        get
        {
            if (ConfigData == null)
            {
                return "";
            }

            return ConfigData.CharacterDes.GetValue();
        }
    }

    /*
     * 神话道具
     */
    public MythicalGradeData GetMythicalItem(EMythicalItemPriceGrade grade)
    {
        // Returns the first entry for the grade, or null when that grade has not been unlocked.
        return RoleMythicalItemDatas.Find(o => o.Grade == grade);
    }

    public MythicalGradeData GetMythicalItem(int Index)
    {
        // Matches on the assigned MythicalId, not the grade; SetMythicalItem uses this to reject
        // an id that is already placed in any grade.
        return RoleMythicalItemDatas.Find(o => o.MythicalId == Index);
    }

    /// <summary>
    /// 是否已经配置神话道具了
    /// </summary>
    /// <returns></returns>
    public bool IsSetMythicalItem()
    {
        // 配置最大数
        int maxTotal = Singleton<HallWorld>.Instance.HallData.HallMythicalData.MythicalItemList.Count;
        // Counts entries holding a real item, meaning any MythicalId other than 0 or -1; both 0
        // and -1 count as an empty slot.
        int setCount = 0;

        // 变量
        bool isSave = true;

        foreach (MythicalGradeData data in GetMythicalItems())
        {
            if (data.MythicalId == 0)
            {
                isSave = false;
            }
            else if (data.MythicalId != 0 && data.MythicalId == -1)
            {
                isSave = false;
            }
            else
            {
                setCount += 1;
            }
        }

        // Filling as many slots as the hall list has items returns true even if empty slots
        // remain; otherwise the result is true only when no slot is empty, so an empty entry list
        // yields true. Example: three hall items, entries {4, 0, 7}: setCount 2 and isSave false,
        // so the result is false.
        if (maxTotal - setCount == 0)
        {
            return true;
        }
        else
        {
            return isSave;
        }
    }

    /// <summary>
    /// 获得当前神话数据
    /// </summary>
    /// <returns></returns>
    public List<MythicalGradeData> GetMythicalItems()
    {
        // Returns the live list rather than a copy, so changes made by callers affect the saved
        // data.
        return RoleMythicalItemDatas;
    }

    /// <summary>
    /// 解锁神话
    /// </summary>
    public void UnlockMythicalItem(EMythicalItemPriceGrade grade)
    {
        if (grade == EMythicalItemPriceGrade.None)
        {
            return;
        }
        // Looks up the price for this grade in the projection table; the checks below then stop a
        // repeated unlock and an unaffordable one.
        MythicalItemProjectionData data = Singleton<ResManager>.Instance.PeripheralFactory.Data.ProjectionDatas.Find(
            o => o.Grade == grade);

        // 已经解锁
        if (GetMythicalItem(grade) != null)
        {
            return;
        }

        // 资金不够
        if (Singleton<HallWorld>.Instance.GetSpacePoint() < data.Cost)
        {
            return;
        }

        // The entry is added before the points are deducted; it starts without an item (MythicalId
        // at its default) until SetMythicalItem fills it.
        RoleMythicalItemDatas.Add(new MythicalGradeData
        {
            Grade = grade
        });

        Singleton<HallWorld>.Instance.ChangeSpacePoint(-1 * data.Cost);
    }

    public void SetMythicalItem(MythicalGradeData gradeData)
    {
        if (gradeData == null)
        {
            return;
        }
        var data = GetMythicalItem(gradeData.Grade);
        // 不存在 或者已经存在同样的道具
        if (data == null ||
            (gradeData.MythicalId != 0 && gradeData.MythicalId != -1 &&
             GetMythicalItem(gradeData.MythicalId) != null))
        {
            return;
        }

        data.MythicalId = gradeData.MythicalId;
    }

    /// <summary>
    /// 职业名称
    /// </summary>
    public LocalizationKeyData ProfessionName
    {
        // Falls back to the custom career name key when no Career was resolved, as with custom
        // roles that ReloadConfigData leaves without one.
        get
        {
            if (Career == null)
            {
                return Custom_CareerNameKeyData;
            }

            return Career.Name;
        }
    }

    /// <summary>
    /// 职业id
    /// </summary>
    public int ProfessionId
    {
        get
        {
            // A missing config, a missing career, or a career id of 0 all fall back to
            // Custom_ProfessionId.
            if (ConfigData == null || ConfigData.Career == null || ConfigData.Career.Id == 0)
            {
                return Custom_ProfessionId;
            }

            return ConfigData.Career.Id;
        }
    }

    /// <summary>
    /// 擅长技能
    /// </summary>
    public List<int> GoodAtSkills
    {
        // Builds a new list on each read: the career's skill ids first, then each unlocked focus
        // skill that is non-zero and not already listed. Duplicates inside the career list itself
        // are kept.
        get
        {
            var skills = new List<int>();
            if (Career != null)
            {
                skills.AddRange(Career.SkillIdsAtMost);
            }

            if (CareerUnlockRecord != null && CareerUnlockRecord.FocusSkill1UnlockRecord != null &&
                CareerUnlockRecord.FocusSkill1UnlockRecord.IsUnlock)
            {
                int focusSkill = (int) CareerUnlockRecord.FocusSkill1UnlockRecord.FocusSkill;
                if (focusSkill != 0 && !skills.Contains(focusSkill))
                {
                    skills.Add(focusSkill);
                }
            }

            if (CareerUnlockRecord != null && CareerUnlockRecord.FocusSkill2UnlockRecord != null &&
                CareerUnlockRecord.FocusSkill2UnlockRecord.IsUnlock)
            {
                int focusSkill = (int) CareerUnlockRecord.FocusSkill2UnlockRecord.FocusSkill;
                if (focusSkill != 0 && !skills.Contains(focusSkill))
                {
                    skills.Add(focusSkill);
                }
            }

            return skills;
        }
    }

    #endregion

    #region 基础战斗属性

    [Sirenix.OdinInspector.LabelText("角色属性")]
    public BaseAttribute Attribute;

    public float Gold;

    [Sirenix.OdinInspector.LabelText("弹药数")]
    public int Bullet;

    [Sirenix.OdinInspector.LabelText("零件(合成源质1)")]
    public int Parts;

    [Sirenix.OdinInspector.LabelText("月光石")]
    public int MoonLightStone;

    /// <summary>
    /// Not assigned by LoadConfigData, so it can be null on a newly loaded role.
    /// </summary>
    public List<string> RelationPassList;

    [Sirenix.OdinInspector.LabelText("首次燃运不消耗幸运的次数")]
    public int NoConsumeLuckCount;

    [Sirenix.OdinInspector.LabelText("施放法术不支付消耗的次数")]
    public int MagicSkipCostCount;

    [Sirenix.OdinInspector.LabelText("最大san值限制")]
    public int MaxSanLimit;

    [Sirenix.OdinInspector.LabelText("需要解锁所有选项才可选择")]
    public bool NeedUnlockAllOption;

    public string RoleLibraryKey;

    /// <summary>
    /// Excluded from saving; exists only while the game runs.
    /// </summary>
    [ES3NonSerializable]
    public SaveRoleBackupData SaveBackUpData;

    #region 状态

    [ShowInInspector, LabelText("生命状态")]
    public ELifeState LifeState
    {
        get { return _lifeState; }
        set
        {
            _lifeState = value;
        }
    }

    /// <summary>
    /// Computed on every read by GetRoleSanState rather than stored.
    /// </summary>
    [ShowInInspector, LabelText("精神状态")] public ESanState SanState => GetRoleSanState();

    /// <summary>
    /// 能品值的改变量
    /// </summary>
    public int SanChangeValue => 0;

    [Sirenix.OdinInspector.LabelText("异常状态")]
    public EAbnormalState AbnormalState = EAbnormalState.None;

    /// <summary>
    /// 角色可以演变的经验特质数量
    /// </summary>
    public int RoleExperienceTraitLimit=>AdditionalExperienceTraitLimit==null? Mathf.Max(1,BattleConfig.Instance.BaseExperienceTraitLimit):Mathf.Max(1,BattleConfig.Instance.BaseExperienceTraitLimit + AdditionalExperienceTraitLimit.Value);

    /// <summary>
    /// 是否是经验特质数量溢出
    /// </summary>
    public bool IsTraitOverLimit
    {
        get
        {
            // Only non-null traits with a config of type Experience count; null traits and traits
            // without a config are ignored.
            List<MOD_Dynamic_Trait> experList=Traits.FindAll(o => o != null && o.Config!=null && o.Config.Type==ETraitType.Experience);
            if (experList == null)
            {
                return false;
            }

            // True only when the count is strictly greater than the limit; reaching the limit
            // exactly is not an overflow.
            return experList.Count - RoleExperienceTraitLimit > 0;
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// 伤害评价
    /// </summary>
    public string AddDamage
    {
        get
        {
            // Builds a damage-bonus dice string from STR; LoadConfigData passes it to
            // DamageBonus.FreshDiceValue.
            int str = GetAttributeValue(EHeroAttribute.STR);
            string value = "";

            // 无可用数据
            if (str < 30)
            {
                value = "0";
            }
            else
            {
                // Below 30 STR gives "0"; otherwise the die size is STR / 20 rounded up. Example:
                // STR 30 gives 1.5, which rounds to 2, so "1D2"; STR 41 gives 2.05, which rounds
                // to 3, so "1D3".
                var count = (int) Math.Ceiling((str / 20f));

                value = count == 1 ? "1" : "1D" + count;
            }

            
            // 额外数据
            if (ConfigData != null && !string.IsNullOrEmpty(ConfigData.DB_Extra))
            {
                value = ConfigData.DB_Extra;
            }

            return value;
            
        }
    }

    /// <summary>
    /// 基础闪避值
    /// </summary>
    public int BaseDodgeValue
    {
        get
        {
            // Half of DEX rounded down, plus the config's Dodge_Extra. Example: DEX 45 gives 22,
            // and with Dodge_Extra 3 the result is 25.
            var value = Mathf.FloorToInt(GetAttributeValue(EHeroAttribute.DEX) * 0.5f);
            if (ConfigData != null)
            {
                value += ConfigData.Dodge_Extra;
            }

            return value;
        }
    }

    /// <summary>
    /// 闪避值
    /// </summary>
    /// <returns></returns>
    [Sirenix.OdinInspector.LabelText("闪避")]
    public int Dodge
    {
        get
        {
            // The same three role types as IsHuman are capped at MaxDodgeValue. Example: base 25
            // plus extra 10 with a cap of 30 gives 30. Other types are only kept from going below
            // 0.
            if (RoleType == ERoleType.Human || RoleType == ERoleType.Investigator || RoleType == ERoleType.Partner)
            {
                int max = MaxDodgeValue.Value;
                return Mathf.Max(0, Mathf.Min(BaseDodgeValue + ExtraDodgeValue.Value, max));
            }
            else
            {
                return Mathf.Max(0, BaseDodgeValue + ExtraDodgeValue.Value);
            }
        }
    }

    public int BaseSpeedValue
    {
        get
        {
            // Raw DEX, or 0 when there are no attributes or DEX is missing; Speed builds on this.
            if (Attribute != null)
            {
                if (Attribute.AttrDict.ContainsKey(EHeroAttribute.DEX))
                {
                    return Attribute.GetValue(EHeroAttribute.DEX);
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// 速度
    /// </summary>
    /// <returns></returns>
    [Sirenix.OdinInspector.LabelText("速度")]
    public int Speed
    {
        get
        {
            int speed = 0;
            if (ConfigData != null)
            {
                // DEX plus the config's Speed_Extra and the runtime ExtraSpeed; without a config,
                // Speed_Extra is left out.
                speed = BaseSpeedValue + ConfigData.Speed_Extra + ExtraSpeed.Value;
            }
            else
            {
                speed = BaseSpeedValue + ExtraSpeed.Value;
            }

            //待苏醒
            if (Attribute != null)
            {
                if (Attribute.AttrDict.ContainsKey(EHeroAttribute.DEX))
                {
                    int curSpeed = Attribute.GetValue(EHeroAttribute.DEX);
                    // If modifiers push speed below raw DEX and the TIMEWALKER_TRAIT_ID trait is
                    // in the Wake state, raw DEX is returned instead. Example: DEX 50 with
                    // modifiers of -20 gives 30, which becomes 50 while the trait is awake.
                    if (speed < curSpeed)
                    {
                        MOD_Dynamic_Trait tarit = TraitHelper.GetTraitData(this, GameConstants.TIMEWALKER_TRAIT_ID);
                        if (tarit != null)
                        {
                            if (tarit.CurrentState == ETraitState.Wake)
                            {
                                return curSpeed;
                            }
                        }
                    }
                }
            }

            return speed;
        }
    }

    /// <summary>
    /// 角色类型
    /// </summary>
    [Sirenix.OdinInspector.LabelText("角色种类")]
    public ERoleType RoleType;

    [Sirenix.OdinInspector.LabelText("反击技能")]
    public BattleSkillData StrikeBackSkill = null;

    [Sirenix.OdinInspector.LabelText("徒手武器")]
    public MOD_Dynamic_Item BaseWeapon;

    
    /// <summary>
    /// The same type set is checked separately in Dodge and in LoadConfigData's skill setup, so a
    /// change to it belongs in all three places.
    /// </summary>
    public bool IsHuman => RoleType == ERoleType.Human || RoleType == ERoleType.Investigator || RoleType == ERoleType.Partner;

    /// <summary>
    /// 是否可以在战斗中控制
    /// </summary>
    public bool CanControlAI
    {
        get
        {
            // Controllable when an AI is present and the config allows control in battle, or when
            // the role is a hero NPC, whatever the config says.
            if (AI != null && ConfigData != null && ConfigData.CanControlInBattle)
            {
                return true;
            }

            var npc = Role as BattleNpcRole;
            if (npc != null && npc.IsHeroNpc)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 是否可以被搜索道具
    /// </summary>
    public bool CanBeSearchedItems
    {
        get
        {
            // With no SystemAttribute the role defaults to searchable; the same default applies to
            // CanBeHealed.
            if (SystemAttribute == null)
            {
                return true;
            }

            return SystemAttribute.CanBeSearchedItems.Value;
        }
    }
    
    /// <summary>
    /// 是否可以被治疗
    /// </summary>
    public bool CanBeHealed
    {
        get
        {
            if (SystemAttribute == null)
            {
                return true;
            }

            return SystemAttribute.CanBeHealed.Value;
        }
    }

    /// <summary>
    /// 获得角色基础配置
    /// </summary>
    public virtual CharacterData GetConfig()
    {
        // Returns null while no ResManager exists. Hero NPCs are looked up by ConfigId in the
        // partner table, every other role in the character table.
        if (!Singleton<ResManager>.HasInstance)
        {
            return null;
        }
        var npc = Role as BattleNpcRole;
        if (npc != null && npc.IsHeroNpc)
        {
            return Singleton<ResManager>.Instance.PartnerFactory.Find(ConfigId);
        }
        
        return Singleton<ResManager>.Instance.CharaFactory.Find(ConfigId);
    }

    /// <summary>
    /// 仅刷新配置数据
    /// </summary>
    public void ReloadConfigData()
    {
        if (!Singleton<ResManager>.HasInstance)
        {
            return;
        }
        
        // Reloads when no config is held yet, or when the id is non-zero; a config held with
        // ConfigId 0 (passed in directly) is kept rather than looked up.
        if (ConfigData == null || ConfigData != null && ConfigId != 0)
        {
            ConfigData = GetConfig();
        }

        if (ConfigData != null)
        {
            // Career is resolved only for non-custom roles with a real id, through ProfessionId,
            // which reads the config that was just loaded.
            if (!IsCustomRole && ConfigId!=0)
            {
                Career=Singleton<ResManager>.Instance.CareerFactory.Find(ProfessionId);
                
            }
            // These four fields are overwritten from the config on every reload, so custom values
            // set on them do not survive a reload.
            Custom_RoleModelName = ConfigData.RoleModeName;
            ActionSpeed = ConfigData.WalkSpeed;
            AlertDis = ConfigData.AlarmDistance;
            RoleType = ConfigData.CharacterType;
        }
    }

    /// <summary>
    /// 加载角色数据
    /// </summary>
    public void LoadConfigData(int id, bool addConfigItem = true, CharacterData data = null)
    {
        // The id is stored before the early return, so a call with id 0 and no data still sets
        // ConfigId to 0.
        ConfigId = id;

        if (ConfigId == 0 && data == null)
        {
            return;
        }

        // The data passed in is kept only when id is 0. With a non-zero id, ReloadConfigData
        // replaces it with the table lookup. Example: LoadConfigData(0, true, data) keeps data,
        // while LoadConfigData(12, true, data) reads config 12 from the tables.
        ConfigData = data;

        // Without a ResManager this returns after storing ConfigData, so stats, skills and items
        // are not initialized.
        if (!Singleton<ResManager>.HasInstance)
        {
            return;
        }

        ReloadConfigData();

        if (ConfigData == null)
        {
            Debug.LogError("找不到角色:" + ConfigId.ToString());
            return;
        }

        LifeState = ELifeState.Healthy;
        Gold = ConfigData.Gold;
        Bullet = ConfigData.Bullets;
        MoonLightStone = ConfigData.MoonLightStone;
        Parts = ConfigData.Components;

        // Armor is assigned only when the config value is positive, so a zero config leaves any
        // existing armor value untouched.
        Luck.Assign(ConfigData.Luck);
        if (ConfigData.Armor > 0)
        {
            Armor.Assign(ConfigData.Armor);
        }

        AutoRecoverHp.Assign(ConfigData.AutoRecoverHp);
        // MP regeneration starts at 1 and the config value is added to it. Example: config 2 gives
        // 3.
        AutoRecoverMp.Assign(1);
        AutoRecoverMp.Add(ConfigData.AutoRecoverMp);
        if (RoleTags == null)
        {
            RoleTags = new List<ERoleTag>();
        }

        // Tags are merged without duplicates into any existing tag list rather than replacing it.
        if (ConfigData.CharacterTags != null)
            for (int i = 0; i < ConfigData.CharacterTags.Count; i++)
            {
                if (!RoleTags.Contains(ConfigData.CharacterTags[i]))
                {
                    RoleTags.Add(ConfigData.CharacterTags[i]);
                }
            }

        // A new attribute set is created here, so earlier attribute values are discarded; the
        // range limit is applied before anything below reads an attribute.
        Attribute = new BaseAttribute();
        Attribute.AttrDict.Add(EHeroAttribute.STR, new DiceVariableData(ConfigData.Strength));
        Attribute.AttrDict.Add(EHeroAttribute.DEX, new DiceVariableData(ConfigData.Dexterity));
        Attribute.AttrDict.Add(EHeroAttribute.INT, new DiceVariableData(ConfigData.Intelligence));
        Attribute.AttrDict.Add(EHeroAttribute.CON, new DiceVariableData(ConfigData.Constitution));
        Attribute.AttrDict.Add(EHeroAttribute.POW, new DiceVariableData(ConfigData.WillPower));
        _LimitAttrRange(Attribute, ConfigData);
        // San starts at the POW value, with the bounds 0 and 100 passed along.
        San.Assign(GetAttributeValue(EHeroAttribute.POW), 0, 100);

        var maxHp = GetBaseMaxHp();
        // HP and MP start full, at the base maximums computed from the attributes just set.
        Hp.Assign(maxHp, 0, maxHp);
        var maxMp = GetBaseMaxMp();
        Mp.Assign(maxMp, 0, maxMp);


        DamageBonus = new DiceValueData();
        // Has to follow the attribute setup, because AddDamage reads STR.
        DamageBonus.FreshDiceValue(AddDamage);

        if (ConfigData.UseNamePool)
        {
            // A name is drawn only when none is held yet, so reloading a role keeps its existing
            // name.
            if (ConfigData.CharacterNamePool.Count > 0 && string.IsNullOrEmpty(RandomNameKey))
            {
                var namelist = new List<string>();
                for (var i = 0; i < ConfigData.CharacterNamePool.Count; i++)
                {
                    namelist.Add((ConfigData.CharacterNamePool[i]).TargetKey);
                }

                var hallNamelist = BattleHelper.WorldContent.GetNpcNameList();
                // The world keeps a record, per CharacterId, of pool names already given out, so
                // that names are not repeated across NPCs of the same config.
                var record = hallNamelist.Find(o => o.Index == ConfigData.CharacterId);
                if (record != null)
                {
                    var newlist = new List<string>();
                    for (int i = 0; i < namelist.Count; i++)
                    {
                        if (!record.NameList.Contains(namelist[i]))
                        {
                            newlist.Add(namelist[i]);
                        }
                    }

                    // Once every pool name is used, the record is cleared and a name is drawn from
                    // the full pool; the drawn name is then recorded again.
                    if (newlist.Count == 0)
                    {
                        record.NameList.Clear();
                        var value = namelist[BattleHelper.RandomRange(0, namelist.Count)];
                        BattleHelper.WorldContent.AddNpcName(ConfigData.CharacterId, value);
                        RandomNameKey = value;
                    }
                    else
                    {
                        var value = newlist[BattleHelper.RandomRange(0, newlist.Count)];
                        BattleHelper.WorldContent.AddNpcName(ConfigData.CharacterId, value);
                        RandomNameKey = value;
                    }
                }
                else
                {
                    var value = namelist[BattleHelper.RandomRange(0, namelist.Count)];
                    BattleHelper.WorldContent.AddNpcName(ConfigData.CharacterId, value);
                    RandomNameKey = value;
                }
            }
        }


        // Skills are rebuilt from the config's SkillSets and then clamped by LimitSkillRange.
        RoleSkills = new List<RoleSkill>();
        for (var i = 0; i < ConfigData.SkillSets.Count; i++)
        {
            var skill = new RoleSkill();
            skill.SkillType = (ConfigData.SkillSets[i]).Id;
            skill.SkillValue.Assign((ConfigData.SkillSets[i]).Value);
            RoleSkills.Add(skill);
        }
        
        LimitSkillRange();
        
        var itemlist = Singleton<ResManager>.Instance.ItemFactory.Items;
        // With addConfigItem false the existing bag is left untouched; the base weapon and skills
        // below are still rebuilt.
        if (addConfigItem)
        {
            BagItems = new List<MOD_Dynamic_Item>();
            // Each id is looked up by a linear scan over the item table using GetUniqueId; ids
            // that are not found are logged and skipped.
            for (var i = 0; i < ConfigData.ItemBagList.Ids.Count; i++)
            {
                ItemData itemdata = null;
                for (var j = 0; j < itemlist.Count; j++)
                {
                    if (ConfigData.ItemBagList.Ids[i] == itemlist[j].GetUniqueId())
                    {
                        itemdata = itemlist[j];
                        break;
                    }
                }

                MOD_Dynamic_Item item = null;
                if (itemdata != null)
                {
                    item = Singleton<ResManager>.Instance.ItemFactory.GetData(itemdata);
                }

                if (item != null)
                {
                    BagItems.Add(item);
                }
                else
                {
                    Debug.LogError("道具数据不存在：" + ConfigData.ItemBagList.Ids[i].ToString());
                }
            }
            
            for (var i = 0; i < ConfigData.ItemBagBindList.Ids.Count; i++)
            {
                ItemData itemdata = null;
                for (var j = 0; j < itemlist.Count; j++)
                {
                    if (ConfigData.ItemBagBindList.Ids[i] == itemlist[j].GetUniqueId())
                    {
                        itemdata = itemlist[j];
                        break;
                    }
                }

                MOD_Dynamic_Item item = null;
                if (itemdata != null)
                {
                    item = Singleton<ResManager>.Instance.ItemFactory.GetData(itemdata);
                }

                if (item != null)
                {
                    // Items from the bind list are marked IsLockedOnNpc; items from the normal
                    // list are not.
                    item.IsLockedOnNpc = true;
                    BagItems.Add(item);
                }
                else
                {
                    Debug.LogError("道具数据不存在：" + ConfigData.ItemBagBindList.Ids[i].ToString());
                }
            }

            if (ConfigData.ItemPoolList != null && ConfigData.ItemPoolList.Ids != null &&
                ConfigData.ItemPoolList.Ids.Count > 0)
            {
                // A missing minimum defaults to 1 and a missing maximum to the pool size. Example:
                // a pool of 3 with both at 0 draws between 1 and 3 items.
                int minCount = ConfigData.MinItemCount > 0
                    ? ConfigData.MinItemCount
                    : 1;
                int maxCount = ConfigData.MaxItemCount > 0
                    ? ConfigData.MaxItemCount
                    : ConfigData.ItemPoolList.Ids.Count;
                int pickCount = BattleHelper.RandomRange(minCount, maxCount + 1);
                List<int> list = new List<int>();
                list.AddRange(ConfigData.ItemPoolList.Ids);
                // Draws without replacement: each picked id is removed from the copy, and the loop
                // stops early once the copy is empty.
                for (int i = 0; i < pickCount && list.Count > 0; i++)
                {
                    int r = BattleHelper.RandomRange(0, list.Count);
                    int itemId = list[r];
                    ItemData itemdata = null;
                    for (var j = 0; j < itemlist.Count; j++)
                    {
                        if (itemId == itemlist[j].GetUniqueId())
                        {
                            itemdata = itemlist[j];
                            break;
                        }
                    }

                    MOD_Dynamic_Item item = null;
                    if (itemdata != null)
                    {
                        item = Singleton<ResManager>.Instance.ItemFactory.GetData(itemdata);
                    }

                    if (item != null)
                    {
                        BagItems.Add(item);
                    }
                    else
                    {
                        Debug.LogError(ConfigData.CharacterId.ToString() + "道具数据不存在：" + itemId.ToString());
                    }

                    // The id is removed even when its item failed to resolve, so a missing item
                    // still uses up one of the picks.
                    list.RemoveAt(r);
                }
            }
        }

        ItemData weapon = null;
        for (var j = 0; j < itemlist.Count; j++)
        {
            if (ConfigData.BaseWeapon == itemlist[j].GetUniqueId())
            {
                weapon = itemlist[j];
                break;
            }
        }

        // BaseWeapon is only assigned when the id resolves, so an unknown id leaves the previous
        // weapon in place.
        if (weapon != null)
        {
            BaseWeapon = Singleton<ResManager>.Instance.ItemFactory.GetData(weapon);
        }
        
        // This instance's hash code is used as the record key given to the skills added below. The
        // general battle skills for human types are added without it.
        var tmpstr = GetHashCode().ToString();
        BattleSkills = new List<BattleSkillData>();
        // Human, Investigator and Partner roles receive every non-null row of the character battle
        // skill table, plus the config's monster skills.
        if (ConfigData.CharacterType == ERoleType.Human || ConfigData.CharacterType == ERoleType.Investigator || ConfigData.CharacterType == ERoleType.Partner)
        {
            // 设置玩家的战斗技能
            List<BattleSkillTableData> datas = Singleton<ResManager>.Instance.CharacterBattleSkillData;
            foreach (var VARIABLE in datas)
            {
                if (VARIABLE != null)
                {
                    var skill = new BattleSkillData();
                    skill.Install(VARIABLE);
                    BattleSkills.Add(skill);
                }
            }

            // The Ids list of each skill list is read without a null check, so a non-null list is
            // expected to carry one.
            if (ConfigData.MonsterSkillList != null)
            {
                List<BattleSkillTableData> monsterskill = Singleton<ResManager>.Instance.MonsterBattleSkillData;
                for (var i = 0; i < ConfigData.MonsterSkillList.Ids.Count; i++)
                {
                    int index = ConfigData.MonsterSkillList.Ids[i];
                    BattleSkillTableData skillData = monsterskill.Find(o => o.Id == index);
                    if (skillData != null)
                    {
                        var skill = new BattleSkillData();
                        skill.Install(skillData);
                        BattleSkills.Add(skill);
                        skill.AddRecordKey(tmpstr);
                    }
                }
            }
        }
        else
        {
            // Other role types get only the character skills listed in their config, plus their
            // monster skills.
            if (ConfigData.CharacterSkillList != null)
            {
                List<BattleSkillTableData> charaskill = Singleton<ResManager>.Instance.CharacterBattleSkillData;
                for (var i = 0; i < ConfigData.CharacterSkillList.Ids.Count; i++)
                {
                    int index = ConfigData.CharacterSkillList.Ids[i];
                    BattleSkillTableData skillData = charaskill.Find(o => o.Id == index);
                    if (skillData != null)
                    {
                        var skill = new BattleSkillData();
                        skill.Install(skillData);
                        BattleSkills.Add(skill);
                        skill.AddRecordKey(tmpstr);
                    }
                }
            }

            if (ConfigData.MonsterSkillList != null)
            {
                List<BattleSkillTableData> monsterskill = Singleton<ResManager>.Instance.MonsterBattleSkillData;
                for (var i = 0; i < ConfigData.MonsterSkillList.Ids.Count; i++)
                {
                    int index = ConfigData.MonsterSkillList.Ids[i];
                    BattleSkillTableData skillData = monsterskill.Find(o => o.Id == index);
                    if (skillData != null)
                    {
                        var skill = new BattleSkillData();
                        skill.Install(skillData);
                        BattleSkills.Add(skill);
                        skill.AddRecordKey(tmpstr);
                    }
                }
            }
            
            // 怪物需要攻击1
            if (BattleSkills.Find(o=>!o.IsMonsterSkill && o.Id==GameConstants.HAND_ATTACK_ID)==null)
            {
                BattleSkillTableData skillData = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o=>o.Id==GameConstants.HAND_ATTACK_ID);
                if (skillData != null)
                {
                    var skill = new BattleSkillData();
                    skill.Install(skillData);
                    BattleSkills.Add(skill);
                    skill.AddRecordKey(tmpstr);
                }
            }
        }

       
        
        // Magic skills are rebuilt from scratch for all role types; ids missing from the magic
        // table are skipped without a log entry.
        MagicSkills = new List<MagicSkillData>();
        if (ConfigData.Magiclist != null)
        {
            List<MagicData> magicskill = Singleton<ResManager>.Instance.MagicSkillData;
            for (var i = 0; i < ConfigData.Magiclist.Ids.Count; i++)
            {
                int index = ConfigData.Magiclist.Ids[i];
                MagicData magicData = magicskill.Find(o => o.Id == index);
                if (magicData != null)
                {
                    var skill = new MagicSkillData();
                    skill.Install(magicData);
                    MagicSkills.Add(skill);
                    skill.AddRecordKey(tmpstr);
                }
            }
        }
    }
}
