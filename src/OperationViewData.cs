/*
 * Holds the view model for an option panel. Each OperationViewData carries a list of
 * OptionViewData entries, and an entry may carry OptionSkillData built from a relation or explore
 * skill record. An entry's lock state is worked out on demand by CheckLock from the scene's clue
 * records, the hero's current items and an optional task chain check. ShowPriority folds that lock
 * state into a sort value keyed on the option icon. GetOptLimitIcon picks the icon that explains a
 * lock, preferring the clue over the items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;

using MOD;
using UnityEngine;
using UnityEngine.Events;

public class OptionDetailedDes
{
    public string CheckDes;
    public string OtherDes;
}

public class OptionSkillData
{
    /// <summary>
    /// 技能名称
    /// </summary>
    public LocalizationKeyData Name;

    /// <summary>
    /// 技能描述
    /// </summary>
    public LocalizationKeyData Des;

    /// <summary>
    /// 技能icon
    /// </summary>
    public TextureResourceReference Icon;

    /// <summary>
    /// 技能Id
    /// </summary>
    public int Index;

    public OptionSkillData()
    {
    }
    
    /// <summary>
    /// Copies the skill's name, id, description and icon. The icon is rebuilt as a new
    /// TextureResourceReference with the same Key and ReferenceType, so later changes to this
    /// option's icon do not touch the source record. A null record leaves every field at its
    /// default.
    /// </summary>
    public OptionSkillData(RelationSkillData data)
    {
        if (data != null)
        {
            if (data.Name != null)
            {
                Name = data.Name;
            }

            Index = data.Id;
            Icon = data.RelationSprite;
            if (data.RelationSprite != null)
            {
                Icon = new TextureResourceReference();
                Icon.Key = data.RelationSprite.Key;
                Icon.ReferenceType = data.RelationSprite.ReferenceType;
                
            }
        
            Des = data.Des;
        }
    }

    /// <summary>
    /// Same mapping as the relation skill constructor, but the icon is taken from the explore
    /// skill's Sprite.
    /// </summary>
    public OptionSkillData(ExploreInitiativeSkillData data)
    {
        if (data != null)
        {
            if (data.Name != null)
            {
                Name = data.Name;
            }

            Index = data.Id;
            Icon = data.Sprite;
            if (data.Sprite != null)
            {
                Icon = new TextureResourceReference();
                Icon.Key = data.Sprite.Key;
                Icon.ReferenceType = data.Sprite.ReferenceType;
            }
            Des = data.Des;
        }
    }
}

public class OperationViewData
{
    public EOperationActionType ActionType;
    public List<OptionViewData> Options = new List<OptionViewData>();

    public class OptionViewData
    {
        public TextParamPlotViewData OptionNameKey;
        public bool UseNormalLocOnLocked;
        public string BindNpcKey;
        public EOperationActionType ActionType;

        public OptionSkillData SkillData;
        public MOD.ActionCostLimitData ActionCost;
        public string ClueKey;
        public NameToIdList NeedItems;
        public delegate bool CanTriggerActionCostDelegate();
        /// <summary>
        /// When this is left null, UIOptionOperationElement treats the action cost as triggerable.
        /// </summary>
        public CanTriggerActionCostDelegate CanTriggerActionCostCallback;

        /// <summary>
        /// 附加的任务链检定，不满足时选项锁定
        /// </summary>
        public TaskChainCheck TaskChainCheck;
        
        /// <summary>
        /// 显示优先级：脚本中配置的常用系统选项显示顺序
        /// </summary>
        public int ShowPriority
        {
            // Starts at 100 for any icon key not listed, maps the listed system icons to values
            // from -1 to 13, then adds 10000 when CheckLock reports the option as locked. For
            // example, a locked move option scores 1 + 10000 = 10001, and an unlocked unknown key
            // stays at 100. Each read queries live game state through CheckLock.
            get
            {
                int priority = 100;
                switch (OptionIcon.Key)
                {  
                    case "optionPanel_exitMark":        // “离开”
                        priority = -1;
                        break;
                    case "optionPanel_moveMark":        // "换房间"
                        priority = 1;
                        break;
                    case "optionPanel_searchMark_fold": // “搜索”
                        priority = 2;
                        break;
                    case "optionPanel_foldMark_common": // “关键词”
                        priority = 3;
                        break;
                    case "optionPanel_roleMark_fold":   // “人物”
                        priority = 4;
                        break;
                    case "optionPanel_actionMark":      // “行动项”
                        priority = 11;
                        break;
                    case "optionPanel_keyMark":         // “关键字”(吉祥之眼)
                        priority = 12;
                        break;
                    case "optionPanel_warningMark":     // “示警”(吉祥之眼)     
                        priority = 13;
                        break;
                }
                
                // ！！！在所有的已配置情况后，只要满足 locked 条件则放置在所有的选项优先级后边
                if (CheckLock())
                    priority += 10000;

                return priority;
            }
        }

        /// <summary>
        /// Excluded from ES3 saving. UIOptionOperationElement uses this flag, not CheckLock, to
        /// decide whether the row is drawn locked and ignores clicks.
        /// </summary>
        [ES3NonSerializable] public bool IsLockBtn;             // 是否锁住该按钮点击
        public OptionDetailedDes OptionDes = new OptionDetailedDes();

        ///<summary>
        ///Options图标
        ///</summary>
        public TextureResourceReference OptionIcon = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.OptionTipIcon,
        };

        /// <summary>
        /// The TraitAwards in this data drive the award label on the option element.
        /// </summary>
        public GamePlayEvent.OptionData OptData;

        #region 回调

        public delegate Task OptionCallbackDelegata();

        public OptionCallbackDelegata Callback;

        #endregion

        /// <summary>
        /// When a skill is given, the option name comes from the skill's Name key. Otherwise
        /// OptionNameKey stays null and must be set before the element reads it.
        /// </summary>
        public OptionViewData(OptionSkillData skill = null)
        {
            SkillData = skill;
            if (skill != null)
            {
                OptionNameKey = new TextParamPlotViewData();
                OptionNameKey.KeyData = skill.Name;
            }
        }

        #region 选项点击条件判断与显示
        
        // 检查该选项是否处于锁定状态
        public bool CheckLock()
        {
            // Each of the three flags starts true, meaning its requirement is met or absent, and
            // turns false when the requirement fails; the option is locked if any flag is false.
            // With a clue key, rule mode looks the clue up in the rule module, and otherwise it is
            // looked up in the scene hero's clue records. A null record list keeps the flag true.
            var lockByClue = true;
            if (!string.IsNullOrEmpty(ClueKey))
            {
                // 在两个地方尝试获取当前线索记录，非检定模式值通过主角色获取，
                if (BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                {
                    lockByClue = BattleHelper.MapContent.HaveActiveRuleModuleClue(ClueKey);
                }
                else
                {
                    var sceneHeroRecord = BattleHelper.SceneHeroData.Info.ClueRecords;
                    if (sceneHeroRecord != null)
                    {
                        lockByClue = sceneHeroRecord.Find(o => o.ClueKey == ClueKey) != null;
                    }
                }
            }

            // Every needed item id must be among the hero's current items, and a single missing id
            // clears the flag. For example, needing ids 5 and 7 while holding only 5 locks the
            // option.
            var lockedByItems = true;
            if (NeedItems != null && NeedItems.Ids.Count > 0)
            {
                var heroItems = BattleHelper.SceneHeroInfo.GetCurrentAllItem();
                for (var i = 0; i < NeedItems.Ids.Count; i++)
                {
                    var needId = NeedItems.Ids[i];
                    if (heroItems.Find(o => o.Id == needId) == null)
                    {
                        lockedByItems = false;
                    }
                }
            }

            var lockedByTaskChain = true;
            if (TaskChainCheck != null)
            {
                lockedByTaskChain = TaskChainCheck.IsMatch();
            }
            

            return (!lockByClue || !lockedByItems || !lockedByTaskChain);
        }

        /// <summary>
        /// A clue key takes precedence over needed items, and only the first needed item's icon is
        /// used. Returns null when neither applies or when the item has no config.
        /// </summary>
        public Sprite GetOptLimitIcon()
        {
            Sprite icon = null;

            if (!string.IsNullOrEmpty(ClueKey))
            {
                icon = BattleHelper.WorldContent.RecordSign.GetClueIcon(ClueKey,
                    BattleHelper.MapContent.CheckModuleType(EModuleType.Rule));
            }
            else if (NeedItems != null && NeedItems.Ids.Count > 0)
            {
                var firstItemId = NeedItems.Ids[0];
                var item = Singleton<ResManager>.Instance.ItemFactory.GetData(firstItemId);
                if (item!=null && item.Config != null)
                {
                    ResourceLibraryHelper.GetResLoad(item.Config.IconPathReference, o=> { icon = o; });
                }
            }

            return icon;
        }

        #endregion

    }
}
