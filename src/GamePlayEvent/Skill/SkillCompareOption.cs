/*
 * Runs an opposed skill check between two sides, each described by a CompareData that picks a
 * skill, extra attribute or attribute, a target, and optional scripted dice results. Run builds
 * dice data for the checking side first and then for the opposing side. For a hero with teammates
 * and EnableSelectRole set, it opens a role-choice UI and uses the chosen role; otherwise it uses
 * the configured target. Both sides' pseudorandom settings are copied and the UIDicePanel performs
 * the comparison, hidden or visible. The panel's IsCombatVec result then decides whether the
 * success options or the failure options run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading.Tasks;
using ES3Types;
using Sirenix.OdinInspector;

namespace GamePlayEvent.Skill
{
    [LabelText("技能对抗检定")]
    public class SkillCompareOption:BaseOption
    {
        /// <summary>
        /// 检定属性
        /// </summary>
        [LabelText("检定方数据")]
        public CompareData AtkData = new CompareData();

        /// <summary>
        /// 防御属性
        /// </summary>
        [LabelText("对抗方数据")]
        public CompareData DefData = new CompareData();


        /// <summary>
        /// 暗骰判定
        /// </summary>
        [LabelText("暗骰对抗")] 
        public bool IsDark;

        /// <summary>
        /// Shown in the editor and passed to the roll only when IsDark is set; the visible roll
        /// always passes EDarkType.None instead.
        /// </summary>
        [ShowIf("@IsDark == true")]
        [LabelText("暗骰模式")]  
        public EDarkType DarkType;

        /// <summary>
        /// Passed through to RollCompare as its loop flag in both the hidden and the visible roll.
        /// </summary>
        [LabelText("消耗幸运继续投掷")]
        public bool IsLoop;

        /// <summary>
        /// The getter refreshes the success cache from ConfigSucOpt on every read, and the setter
        /// merges into ConfigSucOpt; FailOpt mirrors this for the failure list.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> SucOpt
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachSucOpt,ConfigSucOpt);
                return _cachSucOpt;
            }
            set
            {
                ConfigSucOpt = GameHelper.BaseOptionAddList(ConfigSucOpt, value);
            }
            
        }

        [ObsoleteRead]
        public List<IOptionFunction> FailOpt
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachFailOpt,ConfigFailOpt);
                return _cachFailOpt;
            }
            set
            {
                ConfigFailOpt = GameHelper.BaseOptionAddList(ConfigFailOpt, value);
            }
            
        }
        /// <summary>
        /// Runtime-only caches, excluded from both ES3 and standard serialization, that are rebuilt
        /// from the Config lists whenever SucOpt or FailOpt is read.
        /// </summary>
        [ES3NonSerializable] [NonSerialized]
        private List<IOptionFunction> _cachSucOpt = new List<IOptionFunction>();
        [ES3NonSerializable] [NonSerialized]
        private List<IOptionFunction> _cachFailOpt = new List<IOptionFunction>();
        [LabelText("成功事件")]  
        public List<BaseOption> ConfigSucOpt = new List<BaseOption>();
        [LabelText("失败事件")]    
        public List<BaseOption> ConfigFailOpt = new List<BaseOption>();
        

        /// <summary>
        /// Per-side check settings. The three ShowIf conditions make skill, extra attribute and
        /// attribute mutually exclusive in the editor, since each one shows only while the other
        /// two are None. All three are still passed to BattleHelper.GetDiceData together.
        /// </summary>
        public class CompareData : MOD_ES3Data
        { 
            [ShowIf("@ExtraAttribute== ERoleExtraAttribute.None && Attribute == EHeroAttribute.None")]
            [LabelText("检定技能")] 
            public EExploreSkill SkillType;
            
            [ShowIf("@SkillType== EExploreSkill.None && Attribute == EHeroAttribute.None")]
            [LabelText("检定附加属性")] 
            public ERoleExtraAttribute ExtraAttribute;
        
            [ShowIf("@SkillType== EExploreSkill.None && ExtraAttribute == ERoleExtraAttribute.None")]
            [LabelText("检定属性")] 
            public EHeroAttribute Attribute;

            /// <summary>
            /// Hidden in the editor while EnableGlobalCheck is on.
            /// </summary>
            [ShowIf("@EnableGlobalCheck == false")]
            [LabelText("选人开关")] 
            public bool EnableSelectRole;
            
            [LabelText("所有人物检定")] 
            public bool EnableGlobalCheck;

            [LabelText("目标人物")] public TargetData Target_Role = new TargetData()
            {
                ShowType = TargetData.EShowType.Npc
            };
            
            
            /// <summary>
            /// Scripted dice outcomes handed to the roll through GetPseudorandomDiceResultData when
            /// IsPseudorandom is on. The dropdown source below offers only outcomes that are not
            /// already in the list.
            /// </summary>
            [ValueDropdown("GetPseudorandomResultList")]
            [ShowIf("@IsPseudorandom == true")]
            [LabelText("伪随机结果列表")]
            public List<EDiceResult> PseudorandomResultList = new List<EDiceResult>();
            
            [LabelText("是否开启伪随机效果")]
            public bool IsPseudorandom;

            
            /// <summary>
            /// When true, the reroll list is hidden in the editor; the flag is copied into the
            /// result data either way.
            /// </summary>
            [LabelText("重骰结果保持一致")]
            [ShowIf("@IsPseudorandom == true")]
            public bool AgainSamePseudorandomResult = true;

        
            [ValueDropdown("GetAgainPseudorandomResultList")]
            [LabelText("重骰伪随机结果列表")]
            [ShowIf("@IsPseudorandom == true && AgainSamePseudorandomResult == false")]
            public List<EDiceResult> AgainPseudorandomResultList = new List<EDiceResult>();

            

            /// <summary>
            /// Builds the dropdown from the five fixed dice outcomes minus those already in
            /// PseudorandomResultList, so the dropdown offers each outcome at most once. Example:
            /// with the list holding Success and Fail, it offers DiffSuc, GreatSuccess and
            /// GreatFail, each labelled with its enum name.
            /// </summary>
            public ValueDropdownList<EDiceResult> GetPseudorandomResultList()
            {
                ValueDropdownList<EDiceResult> tmp = new ValueDropdownList<EDiceResult>();
               
                List<EDiceResult> allList = new List<EDiceResult>();
                allList.Add(EDiceResult.Success);
                allList.Add(EDiceResult.DiffSuc);
                allList.Add(EDiceResult.GreatSuccess);
                allList.Add(EDiceResult.Fail);
                allList.Add(EDiceResult.GreatFail);
                // A null or empty list leaves all five outcomes available.
                if (PseudorandomResultList != null && PseudorandomResultList.Count > 0)
                {
                    for (int i = 0; i < PseudorandomResultList.Count; i++)
                    {
                        if (allList.Contains(PseudorandomResultList[i]))
                        {
                            allList.Remove(PseudorandomResultList[i]);
                        }
                    }
                }

                if (allList.Count > 0)
                {
                    for (int i = 0; i < allList.Count; i++)
                    {
                        tmp.Add(allList[i].ToString(),allList[i]);
                    }
                }

                return tmp;
            }
            
            /// <summary>
            /// Same filtering as GetPseudorandomResultList, applied against
            /// AgainPseudorandomResultList for the reroll dropdown.
            /// </summary>
            public ValueDropdownList<EDiceResult> GetAgainPseudorandomResultList()
            {
                ValueDropdownList<EDiceResult> tmp = new ValueDropdownList<EDiceResult>();
               
                List<EDiceResult> allList = new List<EDiceResult>();
                allList.Add(EDiceResult.Success);
                allList.Add(EDiceResult.DiffSuc);
                allList.Add(EDiceResult.GreatSuccess);
                allList.Add(EDiceResult.Fail);
                allList.Add(EDiceResult.GreatFail);
                if (AgainPseudorandomResultList != null && AgainPseudorandomResultList.Count > 0)
                {
                    for (int i = 0; i < AgainPseudorandomResultList.Count; i++)
                    {
                        if (allList.Contains(AgainPseudorandomResultList[i]))
                        {
                            allList.Remove(AgainPseudorandomResultList[i]);
                        }
                    }
                }

                if (allList.Count > 0)
                {
                    for (int i = 0; i < allList.Count; i++)
                    {
                        tmp.Add(allList[i].ToString(),allList[i]);
                    }
                }

                return tmp;
            }

            /// <summary>
            /// Resolves the target unit and asks BattleHelper for dice data. An NPC target passes
            /// its BattleRole and a hero target passes null; a missing target, or one that is
            /// neither, yields null.
            /// </summary>
            public CheckDiceData GetDiceData(MOD_Entity_BaseUnit element)
            {
                CheckDiceData diceData = null;

                if (Target_Role!=null)
                {
                    MOD_Entity_BaseUnit tarEntity = Target_Role.GetTarget(element);
                    if (tarEntity!=null && tarEntity.Npc!=null)
                    {
                        diceData =  BattleHelper.GetDiceData(tarEntity.Npc.BattleRole, SkillType,Attribute,ExtraAttribute);
                    }else if (tarEntity!=null && tarEntity.Hero!=null)
                    {
                        diceData =  BattleHelper.GetDiceData(null, SkillType,Attribute,ExtraAttribute);
                    }
                    
                }
             
                return diceData;
            }
            
            /// <summary>
            /// Used after the role-choice UI, with the BattleRole of the role the player picked.
            /// </summary>
            public CheckDiceData GetDiceData(Game.BattleRole tarRole)
            {
                
                return BattleHelper.GetDiceData(tarRole, SkillType,Attribute,ExtraAttribute);
            }
            
            /// <summary>
            /// Returns the target as a role, or null when Target_Role is null or resolves to
            /// nothing.
            /// </summary>
            public MOD_Entity_Role GetCheckRoleMode(MOD_Entity_BaseUnit element)
            {
                MOD_Entity_Role monsterRole = null;
                if (Target_Role!=null)
                {
                    monsterRole = Target_Role.GetTargetRole(element);
                    
                }

                return monsterRole;
            }

            /// <summary>
            /// Returns null when pseudorandom results are off. Otherwise it copies the settings
            /// into a new object with new lists, so later edits to this CompareData's lists do not
            /// change the returned lists.
            /// </summary>
            public PseudorandomDiceResultData GetPseudorandomDiceResultData()
            {
                if (IsPseudorandom)
                {
                    PseudorandomDiceResultData diceResult = new PseudorandomDiceResultData();
                    diceResult.IsPseudorandom = IsPseudorandom;
                    diceResult.PseudorandomResultList = new List<EDiceResult>();
                    diceResult.PseudorandomResultList.AddRange(PseudorandomResultList);
                    diceResult.AgainSamePseudorandomResult = AgainSamePseudorandomResult;
                    diceResult.AgainPseudorandomResultList = new List<EDiceResult>();
                    diceResult.AgainPseudorandomResultList.AddRange(AgainPseudorandomResultList);
                    return diceResult;
                }
                else
                {
                    return null;
                }
            }

        }
        
        


        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // A null element ends the check without triggering any options.
            if (element == null) { return; }

            CheckDiceData atkDiceData = null;
            PseudorandomDiceResultData atkResult = null;
            CheckDiceData defDiceData = null;
            PseudorandomDiceResultData defResult = null;
            // Role choice happens only when EnableSelectRole is set and the target is a hero whose
            // hero data lists at least one teammate; any other case falls through to the
            // configured target.
            if (AtkData.EnableSelectRole && AtkData.Target_Role != null && AtkData.Target_Role.GetTarget(element)!=null && 
                AtkData.Target_Role.GetTarget(element).Hero!=null && _CheckTeamCanChoose(AtkData,element))
            {
              
                //创建前置UI
                MOD.RoleCheckDiceData data = new MOD.RoleCheckDiceData();
                // The choice UI uses Success as its difficulty and shows this side as the source.
                // The opposing side is shown as the target only when it resolves to a role that
                // has role data.
                data.CheckDifficulty = EDiceResult.Success;
                data.DiceType = IsDark? EDiceShowType.DarkSkillCompare : EDiceShowType.SkillCompare;
                data.SourceSkill = AtkData.SkillType;
                data.SourceAttr = AtkData.Attribute;
                data.SourceExtraAttr = AtkData.ExtraAttribute;

                if (DefData.Target_Role!=null && DefData.Target_Role.GetTargetRole(element)!=null
                                              && DefData.Target_Role.GetTargetRole(element).GetRoleData()!=null)
                {
                    data.TargetRole = DefData.Target_Role.GetTargetRole(element).GetRoleData().Role;
                    data.TargetSkill = DefData.SkillType;
                    data.TargetAttr = DefData.Attribute;
                    data.TargetExtraAttr = DefData.ExtraAttribute;
                }
                
                // Once the awaited choice finishes, the picked role is read back from the
                // ChooseRole of the UIMultipleDicePanel singleton.
                await BattleHelper.ChooseCheckRole(null, false, data,null);
         
                var role = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole.Data;
                atkDiceData = AtkData.GetDiceData(role.Role);
                
            }
            else
            {
                atkDiceData = AtkData.GetDiceData(element);
                AtkData.GetCheckRoleMode(element);
            }
            
            // Mirrors the checking side's role choice, with this side as the source and the
            // checking side as the target in the UI data.
            if (DefData.EnableSelectRole && DefData.Target_Role != null&& DefData.Target_Role.GetTarget(element)!=null &&  
                DefData.Target_Role.GetTarget(element).Hero!=null && _CheckTeamCanChoose(DefData,element))
            {
              
                //创建前置UI
                MOD.RoleCheckDiceData data = new MOD.RoleCheckDiceData();
                data.CheckDifficulty = EDiceResult.Success;
                data.DiceType = IsDark? EDiceShowType.DarkSkillCompare : EDiceShowType.SkillCompare;
                data.SourceSkill = DefData.SkillType;
                data.SourceAttr = DefData.Attribute;
                data.SourceExtraAttr = DefData.ExtraAttribute;

                if (AtkData.Target_Role != null&&  AtkData.Target_Role.GetTargetRole(element)!=null && 
                    AtkData.Target_Role.GetTargetRole(element).GetRoleData()!=null)
                {
                    data.TargetRole = AtkData.Target_Role.GetTargetRole(element).GetRoleData().Role;
                    data.TargetSkill = AtkData.SkillType;
                    data.TargetAttr = AtkData.Attribute;
                    data.TargetExtraAttr = AtkData.ExtraAttribute;
                }
                
                await BattleHelper.ChooseCheckRole(null, false, data,null);
         
                var role = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole.Data;
                defDiceData = DefData.GetDiceData(role.Role);
               
            }
            else
            {
                defDiceData = DefData.GetDiceData(element);
                DefData.GetCheckRoleMode(element);
            }
            

            // Either result is null when that side has pseudorandom results turned off.
            atkResult = AtkData.GetPseudorandomDiceResultData();
            defResult = DefData.GetPseudorandomDiceResultData();

            // The hidden path marks both sides' dice data as dark before rolling with the
            // configured DarkType.
            if (IsDark)
            {
                atkDiceData. IsDarkDice = true;
                defDiceData.IsDarkDice = true;

                await PrefabSingleton<UIDicePanel>.Instance.RollCompare(EDiceShowType.DarkSkillCompare, atkDiceData
                    , defDiceData, IsLoop, DarkType, -1,-1, atkResult, defResult);
            }
            else
            {
                // The visible roll uses EDarkType.None. In AVG text mode it is followed by a text
                // summary built from the panel's collected roles and its result.
                await PrefabSingleton<UIDicePanel>.Instance.RollCompare(EDiceShowType.SkillCompare, atkDiceData
                    , defDiceData, IsLoop, EDarkType.None, -1,-1, atkResult, defResult);
                
                //文本提示
                if (AvgPresenterHelper.IsAvgMode)
                {
                   await AvgPresenterHelper.ShowSkillCombatToTextMode(
                       PrefabSingleton<UIDicePanel>.Instance.CheckRoleCollect,
                       PrefabSingleton<UIDicePanel>.Instance.CombatRoleCollect,
                       PrefabSingleton<UIDicePanel>.Instance.IsCombatVec);
                   
                }
                
            }

            // The outcome is read from the shared UIDicePanel after the roll has been awaited;
            // true runs the success options and false runs the failure options.
            if (PrefabSingleton<UIDicePanel>.Instance.IsCombatVec)
            {
               await BattleHelper.TriggerOpts(SucOpt, element);
            }
            else
            {
               await BattleHelper.TriggerOpts(FailOpt, element);
            }
            
        }


        /// <summary>
        /// Maps a role model to a config id. A hero uses the scene hero data's ConfigId and an NPC
        /// uses its BattleRole's ConfigId; anything else, including null, returns 0.
        /// </summary>
        public int GetRoleModeId(MOD_Entity_Role roleModel)
        {
            MOD_Entity_Hero heroMode = roleModel as MOD_Entity_Hero;
            MOD_Entity_Npc monsterMode = roleModel as MOD_Entity_Npc;

            if (heroMode != null)
            {
                return BattleHelper.SceneHeroData.ConfigId;
            }

            if (monsterMode != null)
            {
                return monsterMode.BattleRole.Data.ConfigId;
            }


            return 0;
        }


        /// <summary>
        /// Returns true only when the target hero's role data is a HeroRoleData with a non-empty
        /// TeamMate list; null role data, another data type or no teammates return false. Callers
        /// confirm that the target and its Hero are non-null before calling, because this method
        /// dereferences both.
        /// </summary>
        private bool _CheckTeamCanChoose(CompareData checkData,MOD_Entity_BaseUnit element)
        {
            RoleData data = checkData.Target_Role.GetTarget(element).Hero.GetRoleData();
            if (data == null)
            {
                return false;
            }
            
            HeroRoleData heroData = data as HeroRoleData;
            if (heroData == null)
            {
                return false;
            }

            if (heroData.TeamMate == null || heroData.TeamMate.Count <= 0)
            {
                return false;
            }

            return true;
        }
        
    }
}
