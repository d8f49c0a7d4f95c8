/*
 * Holds editor-authored character records and related entries for skills and character templates.
 * CharacterData keeps a character's inputs: base attributes and their extras, explore skills, and
 * lists that refer to other sheets. Odin attributes place these fields on tabs and show or hide
 * them. Editing any attribute input calls CaculateAttr, which rebuilds HP, MP, SV, DB, Dodge and
 * Speed from those inputs and from BattleConfig ratios. Easy Save skips the derived fields, so
 * CaculateAttr or Fresh must refill them. CharacterTemplateData groups the attribute and skill
 * entries (which clamp their values), plus the magic and trait entries.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;
using Object = System.Object;

namespace MOD
{
    [LabelText("角色")]
    [HelpLink("https://docs.example/help/character")]
    public class CharacterData : BaseSheetData
    {
        /// <summary>
        /// GetFolderName returns this folder, and GetConfigName returns CharacterId as text.
        /// </summary>
        public const string FolderName = "Game/Charator";
        
        /// <summary>
        /// Easy Save skips this sprite, and the inspector shows it only outside play mode, so it is
        /// never saved with the record.
        /// </summary>
        [ShowIf("@UnityEngine.Application.isPlaying == false")]
        [ES3NonSerializable]
        public Sprite CharacterIcon ;

        [ShowIf("@UnityEngine.Application.isPlaying == false")]
        [ES3NonSerializable]
        public GameObject Model;
        
        /// <summary>
        /// Hidden when PartnerCheck is true, that is for PartnerData instances. GetConfigName still
        /// uses this id as the config name.
        /// </summary>
        [ShowIf("@!PartnerCheck()")]
        [TabGroup("基础信息")]
        [LabelText("角色ID")]
        public int CharacterId;

        /// <summary>
        /// Chooses which name field applies: false shows CharacterName and true shows
        /// CharacterNamePool. The hidden one keeps its contents.
        /// </summary>
        [TabGroup("基础信息")]
        [LabelText("使用名字池")]
        public bool UseNamePool;

        [TabGroup("基础信息")]
        [LabelText("角色名称")]
        [ShowIf("@UseNamePool == false")]
        public LocalizationCharacterKeyData CharacterName = new LocalizationCharacterKeyData();
        
        [TabGroup("基础信息")]
        [LabelText("角色名字池")]
        [ShowIf("@UseNamePool == true")]
        public List<LocalizationCharacterKeyData> CharacterNamePool = new List<LocalizationCharacterKeyData>();
        
        [TabGroup("基础信息")]
        [LabelText("角色描述")]
        public LocalizationCharacterKeyData CharacterDes = new LocalizationCharacterKeyData();
        
        /// <summary>
        /// The inspector offers values from the MODHelper.EditorRoleModelNames dropdown.
        /// </summary>
        [TabGroup("基础信息")]
        [LabelText("角色模型名称")]
        [ValueDropdown("@MODHelper.EditorRoleModelNames")]
        public string RoleModeName;

        /// <summary>
        /// Hidden in the inspector and always created with the HeadIcon reference type.
        /// </summary>
        [TabGroup("基础信息")]
        [HideInInspector]
        public TextureResourceReference CharacterIconReference = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.HeadIcon
        };

        
        /// <summary>
        /// Shown only while CheckIsShowModelReference returns true.
        /// </summary>
        [TabGroup("基础信息")]
        [LabelText("角色模型设置")]
        [ShowIf("CheckIsShowModelReference")]
        public PrefabResoureReference ModelPathReference = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.RoleModel
        };

        
        /// <summary>
        /// Decides whether ModelPathReference is visible. It returns false in play mode, or when
        /// the reference is null or its Key is empty, and true otherwise. In edit mode an empty
        /// reference therefore stays hidden.
        /// </summary>
        public bool CheckIsShowModelReference()
        {
            if (Application.isPlaying)
            {
                return false;
            }
            if (ModelPathReference != null
                && !string.IsNullOrEmpty(ModelPathReference.Key))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The is test also matches types derived from PartnerData, so any subclass counts as a
        /// partner.
        /// </summary>
        public bool PartnerCheck()
        {
            return this is PartnerData;
        }

        [TabGroup("基础信息")]
        [Button("刷新头像及模型")]
        public void FreshIconShow()
        {
            FreshIcon();
        }

        public void FreshIcon()
        {
        }
        /// <summary>
        /// Editing any base attribute or extra below calls CaculateAttr, so the derived HP, MP, SV,
        /// DB, Dodge and Speed values update at once.
        /// </summary>
        [TabGroup("基础属性")]
        [LabelText("力量")]
        [OnValueChanged("CaculateAttr")]
        public int Strength;

        [TabGroup("基础属性")]
        [LabelText("敏捷")]
        [OnValueChanged("CaculateAttr")]
        public int Dexterity;
        
        [TabGroup("基础属性")]
        [LabelText("智力")]
        [OnValueChanged("CaculateAttr")]
        public int Intelligence;
        
        [TabGroup("基础属性")]
        [LabelText("意志")]
        [OnValueChanged("CaculateAttr")]
        public int WillPower;
        
        [TabGroup("基础属性")]
        [LabelText("体质")]
        [OnValueChanged("CaculateAttr")]
        public int Constitution;
        
        [TabGroup("基础属性")]
        [LabelText("额外生命值")]
        [OnValueChanged("CaculateAttr")]
        public int HP_Extra;

        [TabGroup("基础属性")]
        [LabelText("额外魔法值")]
        [OnValueChanged("CaculateAttr")]
        public int MP_Extra;

        /// <summary>
        /// When this text is not empty it replaces the DB computed from Strength. A null or empty
        /// value keeps the computed one.
        /// </summary>
        [TabGroup("基础属性")]
        [LabelText("覆盖伤害设置")]
        [OnValueChanged("CaculateAttr")]
        public string DB_Extra;
        
        [TabGroup("基础属性")]
        [LabelText("移动速度")]
        [OnValueChanged("CaculateAttr")]
        public float WalkSpeed;
        
        [TabGroup("基础属性")]
        [LabelText("闪避加值")]
        [OnValueChanged("CaculateAttr")]
        public int Dodge_Extra;
        
        [TabGroup("基础属性")]
        [LabelText("速度加值")]
        [OnValueChanged("CaculateAttr")]
        public int Speed_Extra;
        
        /// <summary>
        /// CaculateAttr writes HP through Speed, and Easy Save skips them. On a loaded record they
        /// keep their default values until CaculateAttr or Fresh runs.
        /// </summary>
        [TabGroup("基础属性")]
        [LabelText("生命值")]
        [ES3NonSerializable]
        public int HP;

        [TabGroup("基础属性")]
        [LabelText("魔法值")]
        [ES3NonSerializable]
        public int MP;

        [TabGroup("基础属性")]
        [LabelText("精神值")]
        [ES3NonSerializable]
        public int SV;

        [TabGroup("基础属性")]
        [LabelText("徒手伤害")]
        [ES3NonSerializable]
        public string DB;

        [TabGroup("基础属性")]
        [LabelText("闪避")]
        [ES3NonSerializable]
        public int Dodge;

        [TabGroup("基础属性")]
        [LabelText("速度")]
        [ES3NonSerializable]
        public int Speed;

        /// <summary>
        /// New instances start with twelve explore skills, each at 50. OnStateUpdate keeps the list
        /// expanded in the inspector.
        /// </summary>
        [TabGroup("基础技能")]
        [LabelText("技能")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<SkillSet> SkillSets = new List<SkillSet>()
        {
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Combat,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.LongRange,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Motion,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Stealth,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Listen,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Scout,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Persuade,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Psychology,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Erudite,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Occultism,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.SleightOfHand,Value = 50},
            new SkillSet{Id = GamePlayEvent.EExploreSkill.Medicine,Value = 50},


        };
        
        
        [TabGroup("其他数据")]
        [LabelText("警戒距离")]
        public int AlarmDistance;

        [TabGroup("其他数据")]
        [LabelText("职业")]
        public NameToId Career = new NameToId(){Type = ESheetType.Career};

        [TabGroup("其他数据")]
        [LabelText("怪物类型")]
        public ERoleType CharacterType ;

        [TabGroup("其他数据")]
        [LabelText("角色战斗解锁线索")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public GamePlayEvent.Record.SetClueStateOption BattleClueOption;
       
        [TabGroup("法术配置")]
        [LabelText("法术")]
        public NameToIdList Magiclist = new NameToIdList(){Type = ESheetType.Magic};

        [TabGroup("Buff 配置")]
        [LabelText("Buff")]
        public NameToIdList Bufflist = new NameToIdList(){Type = ESheetType.Buff};

        [TabGroup("特质配置")]
        [LabelText("特质")]
        public NameToIdList Specialist = new NameToIdList(){Type = ESheetType.Trait};

        [TabGroup("道具配置")]
        [LabelText("背包(不锁定)")]
        public NameToIdList ItemBagList = new NameToIdList(){Type = ESheetType.Item};

        [TabGroup("道具配置")]
        [LabelText("装备(不锁定)")]
        public NameToIdList ItemEquipmentList = new NameToIdList(){Type = ESheetType.Item};
        
        [TabGroup("道具配置")]
        [LabelText("武器(不锁定)")]
        public NameToIdList ItemWeaponList = new NameToIdList(){Type = ESheetType.Item};
        
        
        [TabGroup("道具配置")]
        [LabelText("锁定背包")]
        public NameToIdList ItemBagBindList = new NameToIdList(){Type = ESheetType.Item};

        [TabGroup("道具配置")]
        [LabelText("锁定装备")]
        public NameToIdList ItemEquipmentBindList = new NameToIdList(){Type = ESheetType.Item};
        
        [TabGroup("道具配置")]
        [LabelText("锁定武器")]
        public NameToIdList ItemWeaponBindList = new NameToIdList(){Type = ESheetType.Item};

        /// <summary>
        /// Defaults to 100 and is picked from the MODHelper.EditorConfigItemList dropdown.
        /// </summary>
        [TabGroup("道具配置")] [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("基础武器")]
        public int BaseWeapon = 100;

        /// <summary>
        /// MinItemCount and MaxItemCount show only while ItemPoolList holds at least one id.
        /// </summary>
        [TabGroup("道具配置")]
        [LabelText("随机道具最小数量")]
        [ShowIf("@ItemPoolList.Ids.Count > 0")]
        public int MinItemCount;

        [TabGroup("道具配置")]
        [LabelText("随机道具最大数量")]
        [ShowIf("@ItemPoolList.Ids.Count > 0")]
        public int MaxItemCount;


        [TabGroup("道具配置")]
        [LabelText("角色道具池")]
        public NameToIdList ItemPoolList = new NameToIdList(){Type = ESheetType.Item};

        /// <summary>
        /// Shown for every role type except Human and Investigator.
        /// </summary>
        [TabGroup("战斗技能配置")]
        [LabelText("角色战斗技能")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        [ShowIf("@CharacterType != ERoleType.Human && CharacterType != ERoleType.Investigator")]
        public NameToIdList CharacterSkillList = new NameToIdList(){Type = ESheetType.RoleSkill};

        /// <summary>
        /// Hidden only for Investigator, so a Human character sees monster skills but not character
        /// skills.
        /// </summary>
        [TabGroup("战斗技能配置")]
        [LabelText("怪物战斗技能")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        [ShowIf("@ CharacterType != ERoleType.Investigator")]
        public NameToIdList MonsterSkillList = new NameToIdList(){Type = ESheetType.MonsterSkill};

        [TabGroup("战斗AI配置")]
        [LabelText("战斗中可操作")]
        public bool CanControlInBattle = false;

        [TabGroup("战斗AI配置")]
        [LabelText("战斗AI")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public MOD.AI.NpcAI AI;

        [TabGroup("其他数据")]
        [LabelText("角色tag")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<ERoleTag> CharacterTags = new List<ERoleTag>();
        
        [TabGroup("其他数据")]
        [LabelText("自定义tag")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<string> CustomTags = new List<string>();
        
        [TabGroup("基础信息")]
        [LabelText("战斗提示")]
        public List<LocalizationCharacterKeyData> BattleTips = new List<LocalizationCharacterKeyData>();

        [TabGroup("二级数据")]
        [LabelText("金钱")]
        public int Gold;

        [TabGroup("二级数据")]
        [LabelText("弹药")]
        public int Bullets;

        [TabGroup("二级数据")]
        [LabelText("月光石")]
        public int MoonLightStone;

        [TabGroup("二级数据")]
        [LabelText("零件")]
        public int Components;

        [TabGroup("二级数据")]
        [LabelText("幸运")]
        public int Luck;

        [TabGroup("二级数据")]
        [LabelText("护甲值")]
        public int Armor;

        [TabGroup("二级数据")]
        [LabelText("每回合耐久回复")]
        public int AutoRecoverHp;

        [TabGroup("二级数据")]
        [LabelText("每回合魔法值回复")]
        public int AutoRecoverMp;
        

        /// <summary>
        /// Runs FreshIcon and then CaculateAttr, refreshing the visuals and the unsaved derived
        /// stats in one call.
        /// </summary>
        public void Fresh()
        {
            FreshIcon();
            CaculateAttr();
        }

        /// <summary>
        /// HP and MP round the scaled attribute up before adding the extra. For example,
        /// Constitution 45 with a ratio of 0.5 gives ceil(22.5) = 23, and HP_Extra 10 makes HP 33.
        /// </summary>
        public void CaculateAttr()
        {
            // Both ratios come from BattleConfig.Instance, so that instance must exist whenever
            // this runs, including during inspector edits.
            HP = HP_Extra + Mathf.CeilToInt(Constitution *
                BattleConfig.Instance.HpCalculationRatio);
            MP = MP_Extra + Mathf.CeilToInt(Intelligence *
                BattleConfig.Instance.MpCalculationRatio);
            SV = WillPower;

            // Strength below 30 gives "0". Otherwise Strength/20 rounded up names a die: 30 gives
            // 1.5, then 2, then "1D2"; 60 gives "1D3"; 61 gives "1D4".
            if (Strength < 30)
            {
                DB = "0";
            }
            else
            {
                // Dividing by 20f keeps the fraction so Math.Ceiling can round it up. Integer
                // division would cut the fraction off first.
                var num = (int)Math.Ceiling(Strength / 20f);
                DB = num == 1 ? "1" : "1D" + num;
            }

            // Integer division halves Dexterity and rounds down. For example, Dexterity 45 with
            // Dodge_Extra 5 gives 22 + 5 = 27.
            Dodge = Dexterity / 2 + Dodge_Extra;
            // This check runs after the Strength branch, so a non-empty DB_Extra always wins over
            // the computed value.
            if (!string.IsNullOrEmpty(DB_Extra))
            {
                DB = DB_Extra;
            }
            // Speed uses the full Dexterity plus Speed_Extra, for example 45 + 5 = 50.
            Speed = Dexterity + Speed_Extra;
        }
        
        /// <summary>
        /// Two characters with the same CharacterId get the same config name.
        /// </summary>
        public override string GetConfigName()
        {
            return CharacterId.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }

    /// <summary>
    /// Pairs one explore skill with its value and serves as the element type of
    /// CharacterData.SkillSets.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class SkillSet : MOD_ES3Data
    {
        /// 技能名
        [LabelText("技能名")]
        public GamePlayEvent.EExploreSkill Id;

        /// 技能值
        [LabelText("技能值")]
        public int Value;
    }

    /// <summary>
    /// A template attribute entry whose Value SetValue keeps within 20 to 80.
    /// </summary>
    public class CharacterTemplateAttrData : MOD_ES3Data
    {
        [LabelText("类型")]
        public EHeroAttribute Attr;
        /// <summary>
        /// Odin calls this after an inspector edit. It clamps Value into 20 to 80, so 95 becomes 80
        /// and 5 becomes 20. Values assigned from code are not clamped here.
        /// </summary>
        public void SetValue()
        {
            Value = Mathf.Clamp(Value, 20, 80);
        }

        [LabelText("值")]
        [OnValueChanged("SetValue")]
        public int Value = 20;

    }
    
     public class CharacterTemplateSkillData : MOD_ES3Data
      {
          [LabelText("类型")]
          public GamePlayEvent.EExploreSkill Skill;
          /// <summary>
          /// Applies the same 20 to 80 clamp as CharacterTemplateAttrData.SetValue, here to the
          /// skill value.
          /// </summary>
          public void SetValue()
          {
              Value = Mathf.Clamp(Value, 20, 80);
          }

          [LabelText("值")]
          [OnValueChanged("SetValue")]
          public int Value = 20;

      }
     
    public class CharGenMagicData : MOD_ES3Data
    {
        public int Level;
        public int MagicId;
    }
    
    public class CharGenTraitData : MOD_ES3Data
    {
        public string Key;
        public int TraitId;
    }
    

    /// <summary>
    /// A character-generation template. Id doubles as its config name, and the record also holds a
    /// CareerId, a localized name and description, and lists of attribute, skill, magic and trait
    /// entries.
    /// </summary>
    public class CharacterTemplateData : BaseSheetData
    {
        public const string FolderName = "Game/CharacterTemplate";
        [LabelText("配置Id")]
        public int Id;
        [LabelText("职业ID")]
        public int CareerId;
        
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        [LabelText("名字")]
        public LocalizationCharacterTemplateKeyData Name = new LocalizationCharacterTemplateKeyData();
        
        [LabelText("说明")]
        public LocalizationCharacterTemplateKeyData Des = new LocalizationCharacterTemplateKeyData();
        [LabelText("属性配置")]
        public List<CharacterTemplateAttrData> Attrs = new List<CharacterTemplateAttrData>();
        
        [LabelText("技能配置")]
        public List<CharacterTemplateSkillData> Skills = new List<CharacterTemplateSkillData>();
        
        [LabelText("法术配置")]
        public List<CharGenMagicData> Magics = new List<CharGenMagicData>();
        
        [LabelText("特质配置")]
        public List<CharGenTraitData> Traits = new List<CharGenTraitData>();
    }
}
