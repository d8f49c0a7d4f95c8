/*
 * Achievement sheet data plus the configs that decide and describe each achievement.
 * AchievementData is stored under FolderName, uses its id as config name, and forwards name,
 * description and condition checks to Config. It falls back to a new key data, or to false, when
 * Config is null. Each config subclass answers ConditionCheck by querying GameRecordManager and
 * builds its description by formatting the localized AchievementDes text with its own fields. Each
 * description template must therefore follow the placeholder order its subclass supplies.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;


namespace MOD
{
    public class AchievementData : BaseSheetData
    {
        public const string FolderName = "Game/Achievement";
        
        [LabelText("Id")]
        public int AchievementId;
        
        [LabelText("配置")]
        public AchievementConfig Config;
        
        [LabelText("简介")]
        public string Introduction;

        public override string GetConfigName()
        {
            return AchievementId.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        /// <summary>
        /// Config.GetDes may be overridden to return formatted text instead of the raw description
        /// key.
        /// </summary>
        public LocalizationKeyData Des
        {
            get
            {
                LocalizationKeyData des = new LocalizationKeyData();
                if (Config != null)
                {
                    des = Config.GetDes();
                }

                return des;
            }
        }
        
        /// <summary>
        /// A null AchievementName also falls back to a new key data.
        /// </summary>
        public LocalizationKeyData Name
        {
            get
            {
                LocalizationKeyData name = new LocalizationKeyData();
                if (Config != null && Config.AchievementName != null)
                {
                    name = Config.AchievementName;
                }

                return name;
            }
        }
        
        public bool IsConditionMet
        {
            get
            {
                if (Config != null)
                {
                    return Config.ConditionCheck();
                }

                return false;
            }
        }
    }
    
    /// <summary>
    /// Base config: ConditionCheck returns false, so an achievement using this class directly is
    /// never met, and GetDes returns AchievementDes unformatted.
    /// </summary>
    public class AchievementConfig: MOD_ES3Data
    {
        [LabelText("名称")]
        public LocalizationAchievementKeyData AchievementName;
        
        [LabelText("描述")]
        public LocalizationAchievementKeyData AchievementDes;
        
        public virtual bool ConditionCheck()
        {
            return false;
        }

        public virtual LocalizationKeyData GetDes()
        {
            return AchievementDes;
        }
    }
    
    [LabelText("暗骰")]
    public class DarkDiceAchievement : AchievementConfig
    {
        [LabelText("达成次数")]
        public int Times;
        
        /// <summary>
        /// Times is the only value passed to the record manager here.
        /// </summary>
        public override bool ConditionCheck()
        {
            return Singleton<GameRecordManager>.Instance.ContinuityDiceReachCondition(Times);
        }
        /// <summary>
        /// Placeholder {0} in the template receives Times; for example, Times 3 fills in 3. The
        /// finished text is wrapped as global key data.
        /// </summary>
        public override LocalizationKeyData GetDes()
        {
            string text = string.Format(AchievementDes.GetValue(),Times);
            return new LocalizationGlobalKeyData()
            {
                 InputText = text
            };
        }
    }
    
    [LabelText("骰子连续检定")]
    public class ContinuityDiceAchievement : AchievementConfig
    {
        [LabelText("达成次数")]
        public int Times;
        
        [LabelText("使用技能")]
        public EExploreSkill Skill;
        
        [LabelText("所属角色")]
        public EDiceRecordRoleType RoleType;
        
        [LabelText("结果")]
        public EDiceResult Result;
        
        /// <summary>
        /// A set Skill takes priority: its enum value is passed as an int together with Times and
        /// Result, and RoleType is ignored. The role-type overload is used only when Skill is None.
        /// </summary>
        public override bool ConditionCheck()
        {
            if (Skill != EExploreSkill.None)
            {
                return Singleton<GameRecordManager>.Instance.ContinuityDiceReachCondition((int)Skill,Times,Result);
            } 
            
            return Singleton<GameRecordManager>.Instance.ContinuityDiceReachCondition(RoleType, Times,Result);
        }
        /// <summary>
        /// Placeholder order depends on the mode. With a skill, {0} is Times, {1} the skill name
        /// and {2} the result; without one, {0} is Times and {1} the result.
        /// </summary>
        public override LocalizationKeyData GetDes()
        {
            string text = "";
            string result = BattleHelper.GetLocalization(Result).GetValue();
            if (Skill != EExploreSkill.None)
            {
                text = string.Format(AchievementDes.GetValue(), Times, 
                    BattleHelper.GetLocalizationKeyData(Skill).GetValue(),result);
            }
            else
            {
                text = string.Format(AchievementDes.GetValue(), Times, result);

            }
            return new LocalizationGlobalKeyData()
            {
                InputText = text
            };
        }
    }
    
    [LabelText("战斗")]
    public class BattleAchievement : AchievementConfig
    {
        [LabelText("初始生命状态")]
        public ELifeState BeginLifeState;
        
        [LabelText("敌人数量")]
        public int EnemyCount;
        
        [LabelText("战斗结果")]
        public Game.EFightResult Result;
        
        public override bool ConditionCheck()
        {
            return Singleton<GameRecordManager>.Instance.CheckBattleRecord(BeginLifeState,Result,EnemyCount);
        }
        /// <summary>
        /// {0} is EnemyCount and {1} the begin life state name. Result takes part only in the
        /// condition check, not in the text.
        /// </summary>
        public override LocalizationKeyData GetDes()
        {
            string text = string.Format(AchievementDes.GetValue(),EnemyCount,BattleHelper.GetName(BeginLifeState).GetValue());
            return new LocalizationGlobalKeyData()
            {
                InputText = text
            };
        }
    }
    
    [LabelText("对敌人使用技能")]
    public class UseSkillAchievement : AchievementConfig
    {
        [LabelText("使用技能")]
        public EExploreSkill Skill;

        [LabelText("结果")]
        public EDiceResult Result;

        /// <summary>
        /// Skill is passed as an int. Unlike ContinuityDiceAchievement, this check has no None
        /// branch and no count.
        /// </summary>
        public override bool ConditionCheck()
        {
            return Singleton<GameRecordManager>.Instance.DiceReachCondition((int)Skill, Result);
        }
        /// <summary>
        /// {0} is the localized skill name and {1} the localized result.
        /// </summary>
        public override LocalizationKeyData GetDes()
        {
            string text = string.Format(AchievementDes.GetValue(),
                BattleHelper.GetLocalizationKeyData(Skill).GetValue(),BattleHelper.GetLocalization(Result).GetValue()
                );
            return new LocalizationGlobalKeyData()
            {
                InputText = text
            };
        }
    }
}
