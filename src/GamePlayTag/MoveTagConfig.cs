/*
 * Runs a dice-checked movement interaction that can relocate the map hero to this unit's
 * interaction point, or into another room at a named node or door. GetOption shows the action only
 * when the hero's Motion skill value reaches MaxVaule. TagRun lets the player pick a check and a
 * role, reads the dice result, and branches from there. Great success or a result at or above the
 * target level moves the hero. Great failure, or a missed check followed by a failed DEX roll, can
 * cost HP unless IsCustomFail is set. The matching extra option list then runs through
 * TriggerOption before TagOver ends the tag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine.Events;

namespace GamePlayTag
{
    [LabelText("可运动配置")]
    public class MoveTagConfig : BaseTagConfig
    {
        /// <summary>
        /// Target level for an ordinary roll. _CheckTypeToResult maps GreatSuccess to a
        /// great-success target and maps both None and Success to a plain success target.
        /// </summary>
        public enum EMoveCheck
        {
            None,
            [LabelText("大成功")]
            GreatSuccess,
            [LabelText("成功")]
            Success
        }

        /// <summary>
        /// When true, _MoveToTarget searches the world's rooms for UnitKey (or DoorKey) and enters
        /// that room. When false, it teleports the hero to this unit's own interaction tip
        /// position.
        /// </summary>
        [LabelText("移动到节点")]
        [TabGroup("基础", false, 0)]
        public bool MoveToRoom;

        [LabelText("目标节点")]
        [TabGroup("基础", false, 0)]
        [ShowIf("@MoveToRoom == true")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NodeList")]
        public string UnitKey;

        [ShowIf("@false")]
        [LabelText("使用门的标识进行跳转")]
        [TabGroup("基础", false, 0)]
        public bool UseDoorKey;
        [ShowIf("@false")]
        [LabelText("目标门的标识")]   
        [TabGroup("基础", false, 0)]
        public string DoorKey; 

        [LabelText("目标平面")]
        [TabGroup("基础", false, 0)]
        public ESeekerType TargetPosType = ESeekerType.Base;

        /// <summary>
        /// Skips the built-in HP penalties: the flat loss on a great failure and the whole
        /// follow-up DEX roll in _FailDiceRoll. The configured FailOpt and CreatFailOpt lists still
        /// run.
        /// </summary>
        [LabelText("关闭默认惩罚")]
        [TabGroup("扩展", false, 0)]
        public bool IsCustomFail;
        /// <summary>
        /// Lets _MoveToTarget move the hero even when it is called with isSuccess false, which
        /// happens on a great failure and after a failed check.
        /// </summary>
        [LabelText("即使失败也可以移动")]
        [TabGroup("扩展", false, 0)]
        public bool IsForceMove;

        /// <summary>
        /// Compared with the hero's Motion skill value in _CheckTarVaule. A skill value equal to
        /// this threshold passes, so the option is offered.
        /// </summary>
        [LabelText("检定阈值")]
        [TabGroup("扩展", false, 0)]
        public int MaxVaule;

        [LabelText("检定难度")]
        [TabGroup("扩展", false, 0)]
        public EMoveCheck TarResult = EMoveCheck.Success;

        /// <summary>
        /// Runs on a success. It also runs on a great success when CreatSucOpt is null or empty.
        /// </summary>
        [LabelText("额外效果-检定成功")]
        [TabGroup("扩展", false, 0)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> SucOpt = new List<BaseOption>();

        [LabelText("额外效果-检定失败")]
        [TabGroup("扩展", false, 0)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> FailOpt = new List<BaseOption>();

        /// <summary>
        /// Preferred over SucOpt on a great success, but only when it holds at least one entry.
        /// </summary>
        [LabelText("额外效果-检定大成功")]
        [TabGroup("扩展", false, 0)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> CreatSucOpt = new List<BaseOption>();

        /// <summary>
        /// Preferred over FailOpt on a great failure, but only when it holds at least one entry.
        /// </summary>
        [LabelText("额外效果-检定大失败")]
        [TabGroup("扩展", false, 0)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> CreatFailOpt = new List<BaseOption>();

        /// <summary>
        /// HP lost when the follow-up DEX roll in _FailDiceRoll is a great failure. It is negated
        /// before it is applied.
        /// </summary>
        private const int REDUCE_HP = 3;
        /// <summary>
        /// Dice expression rolled on an ordinary failed DEX roll. The rolled value is applied to HP
        /// unchanged, so any sign comes from the expression itself.
        /// </summary>
        private const string DICESTR = "-1D3";

        public MoveTagConfig()
        {
            IsNoAwakeOpen = true;
            IsDouble = true;
        }

        /// <summary>
        /// Runs at most one option list per call. A great result prefers its own non-empty list and
        /// otherwise falls back to the ordinary list for the same outcome. For example, a
        /// GreatSuccess with an empty CreatSucOpt runs SucOpt. If the fallback list is null, none
        /// of the later checks match and nothing runs.
        /// </summary>
        public async Task TriggerOption(EDiceResult result, MOD_Entity_BaseUnit element)
        {
            if (result == EDiceResult.GreatSuccess)
            {
                if (CreatSucOpt != null && CreatSucOpt.Count > 0)
                {
                    await BattleHelper.TriggerOpts(CreatSucOpt, element);
                    return;
                }

                if (SucOpt != null)
                {
                    await BattleHelper.TriggerOpts(SucOpt, element);
                    return;
                }
            }

            if (result == EDiceResult.Success && SucOpt != null)
            {
                await BattleHelper.TriggerOpts(SucOpt, element);
                return;
            }

            if (result == EDiceResult.GreatFail)
            {
                if (CreatFailOpt != null && CreatFailOpt.Count > 0)
                {
                    await BattleHelper.TriggerOpts(CreatFailOpt, element);
                    return;
                }

                if (FailOpt != null)
                {
                    await BattleHelper.TriggerOpts(FailOpt, element);
                    return;
                }
            }

            if (result == EDiceResult.Fail && FailOpt != null)
            {
                await BattleHelper.TriggerOpts(FailOpt, element);
                return;
            }
        }

        public override string GetTagActionName()
        {
            return Singleton<LocalizationHandler>.Instance.GetGlobalValue("运动", "");
        }

        public override TextParamPlotViewData GetTagActionKey()
        {
            TextParamPlotViewData data = new TextParamPlotViewData();
            data.KeyData = new LocalizationGlobalKeyData() { InputText = "运动" };
            return data;
        }

        /// <summary>
        /// Passes null as the role argument to GetSkillVaule when reading the Motion skill.
        /// </summary>
        bool _CheckTarVaule()
        {
            if (BattleHelper.GetSkillVaule(EExploreSkill.Motion, null) >= MaxVaule)
            {
                return true;
            }

            return false;
        }

        EDiceResult _CheckTypeToResult()
        {
            EDiceResult tarResult = EDiceResult.None;
            if (TarResult == EMoveCheck.GreatSuccess)
            {
                tarResult = EDiceResult.GreatSuccess;
            }
            else
            {
                tarResult = EDiceResult.Success;
            }

            return tarResult;
        }

        /// <summary>
        /// Returning null leaves the movement action out of the option menu when the Motion skill
        /// is below MaxVaule.
        /// </summary>
        public override OperationViewData.OptionViewData GetOption(MOD_Entity_BaseUnit element)
        {
            if (!_CheckTarVaule())
            {
                return null;
            }

            return GetOptionViewData(element);
        }

        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            await base.TagRun(element);
            BaseSelectData selectData = null;
            Game.BattleRole selectRole = null;
            // The callback captures the chosen check data and role. Both must be set for the check
            // to go ahead.
            await ResManager.Instance.PeripheralFactory.Data.MoveTagCheckSelect.Run((o, r) =>
            {
                selectData = o;
                selectRole = r;
            }, BattleHelper.MapHero, true, false, new LocalizationGlobalKeyData()
            {
                InputText = "运动"
            });

            // A cancelled or empty selection still calls TagOver, so the tag is closed without
            // rolling.
            if (selectData == null || selectRole == null)
            {
                await TagOver(element);
                return;
            }

            EDiceResult result = EDiceResult.None;
            await selectData.GetResult(o => { result = o; }, selectRole);
            int resultLevel = BattleHelper.GetLevel(result);
            int tarLevel = BattleHelper.GetLevel(_CheckTypeToResult());
            // The raw result decides the branch. Great success and great failure take fixed paths
            // whatever TarResult is. Every other result is compared by level against the target
            // from _CheckTypeToResult.
            switch (result)
            {
                case EDiceResult.GreatSuccess:
                {
                    await _MoveToTarget(element, true);
                    await TriggerOption(result, element);
                    break;
                }
                case EDiceResult.GreatFail:
                {
                    // With isSuccess false, the hero moves only when IsForceMove is set.
                    await _MoveToTarget(element, false);
                    if (IsCustomFail == false)
                    {
                        // HP is read before and after the change, so the tip panel can show the
                        // actual difference rather than the requested amount.
                        int upVaule = BattleHelper.GetExtraVaule(ERoleExtraAttribute.CurrentHp);
                        // Fixed loss of 6 HP on a great failure. This does not use REDUCE_HP.
                        await _ChangeHeroHeathle(element, -1 * 6);
                        int downVaule = BattleHelper.GetExtraVaule(ERoleExtraAttribute.CurrentHp);
                        ChangeInfoData infoData = new ChangeInfoData();
                        infoData.SetDefaultTitleStr(EChangeType.Attr);
                        infoData.CreatExtraData(ERoleExtraAttribute.CurrentHp, upVaule, downVaule);
                        await UIRoleChangeInfoTipPanel.Instance.Open(infoData,false,true);
                    }

                    await TriggerOption(result, element);
                    break;
                }
                default:
                {
                    // For example, with TarResult at Success, a rolled Success gives equal levels,
                    // so the hero moves and the success options run.
                    if (resultLevel >= tarLevel)
                    {
                        await _MoveToTarget(element, true);
                        await TriggerOption(EDiceResult.Success, element);
                    }
                    else
                    {
                        // An ordinary miss first runs a follow-up DEX roll in _FailDiceRoll, then
                        // the fail options run with EDiceResult.Fail.
                        await _FailDiceRoll(element);
                        await TriggerOption(EDiceResult.Fail, element);
                    }

                    break;
                }
            }

            await TagOver(element);
        }


        private void _MoveHero(MOD_Entity_BaseUnit element)
        {
            // The pathfinder is teleported and then the hero's position is refreshed, both to the
            // same interaction tip position.
            BattleHelper.MapHero.PathFind.Teleport(element.Data.InteractiveTip.transform.position);
            BattleHelper.MapHero.FreshPos(element.Data.InteractiveTip.transform.position);
        }

        private async Task _ChangeHeroHeathle(MOD_Entity_BaseUnit element, int changeVaule)
        {
            // The hit animation is awaited before the HP attribute changes. The amount is passed
            // as a string form of changeVaule.
            await BattleHelper.MapHero.Model.PlayHit("");
            await BattleHelper.SceneHeroData.ChangeAttr(true,
                new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentHp, changeVaule.ToString()));
        }

        /// <summary>
        /// Follow-up DEX roll after a missed movement check. A success here avoids damage. A
        /// failure costs a rolled amount of HP, and a great failure costs REDUCE_HP.
        /// </summary>
        private async Task _FailDiceRoll(MOD_Entity_BaseUnit element)
        {
            if (IsCustomFail)
            {
                return;
            }

            ERoleExtraAttribute vauleType = ERoleExtraAttribute.CurrentHp;
            int upVaule = BattleHelper.GetExtraVaule(vauleType);
            int downVaule = 0;
            ChangeInfoData changeInfoData = new ChangeInfoData();
            changeInfoData.SetDefaultTitleStr(EChangeType.Attr);
            CheckDiceData diceData = new CheckDiceData(EHeroAttribute.DEX, BattleHelper.SceneHeroInfo, false);
            await UIDicePanel.Instance.Roll(EDiceShowType.NotBigSuc,diceData);
            // The move attempt happens after the roll and before any damage is applied. With
            // isSuccess false, it only takes effect when IsForceMove is set.
            await _MoveToTarget(element, false);
            // The outcome is read from the dice panel's CurrentResult after Roll completes.
            // Results without a case here change nothing.
            EDiceResult result = UIDicePanel.Instance.CurrentResult;
            switch (result)
            {
                case EDiceResult.Fail:
                {
                    DiceData vaule = BattleHelper.CreateDice(DICESTR);
                    int tarVaule = vaule.GetValue();
                    await _ChangeHeroHeathle(element, tarVaule);
                    downVaule = BattleHelper.GetExtraVaule(vauleType);
                    string subStr = GameHelper.GetTitleStr(BattleHelper.GetLocalization(vauleType).GetValue(), tarVaule,
                        DICESTR);
                    // subStr carries the localized attribute name, the rolled amount and the dice
                    // expression for the tip title.
                    changeInfoData.CreatExtraData(vauleType, upVaule, downVaule, subStr);
                    await UIRoleChangeInfoTipPanel.Instance.Open(changeInfoData,false,true);
                    break;
                }
                case EDiceResult.GreatFail:
                {
                    await _ChangeHeroHeathle(element, -1 * REDUCE_HP);
                    downVaule = BattleHelper.GetExtraVaule(vauleType);
                    changeInfoData.CreatExtraData(vauleType, upVaule, downVaule, null);
                    await UIRoleChangeInfoTipPanel.Instance.Open(changeInfoData,false,true);
                    break;
                }
                case EDiceResult.Success:
                {
                    //无事发生
                    break;
                }
            }
        }

        /// <summary>
        /// The seeker layer is switched to TargetPosType before any move, so the hero is placed on
        /// the configured plane.
        /// </summary>
        private async Task _MoveToTarget(MOD_Entity_BaseUnit element, bool isSuccess)
        {
            if (isSuccess || IsForceMove)
            {
                BattleHelper.MapHero.SetSeekerLayer(TargetPosType);
                if (MoveToRoom)
                {
                    await _JumpToTarRoom(element);
                }
                else
                {
                    _MoveHero(element);
                }
            }
        }

        /// <summary>
        /// 跳往指定房间的指定节点
        /// </summary>
        private async Task _JumpToTarRoom(MOD_Entity_BaseUnit element)
        {
            // A null element ends the jump without moving the hero.
            if (element == null)
            {
                return;
            }

            // 如果配置了门的标识 则移动至其他房间
            if (UseDoorKey)
            {
                // Rooms are scanned in order, and the first room that owns a door whose SelfKey
                // equals DoorKey is entered at that door's position.
                for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
                {
                    BattleRoom bRoom = BattleHelper.WorldContent.Rooms[i];
                    MOD_Entity_Door targetDoor = bRoom.Doors.Find(o =>
                    {
                        return o.GetDoorData().SelfKey == DoorKey;
                    });

                    if (targetDoor != null)
                    {
                        await BattleHelper.MapHero.EnterRoom(bRoom, targetDoor.transform.position,false);
                        // DoorKey is recorded in the element's DynamicDataMap after the hero
                        // enters the room.
                        element.CurrentRecordData.DynamicDataMap.Add(DoorKey,String.Empty);
                        break;
                    }
                }
            }
            else
            {
                // 否则只移动节点
                for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
                {
                    // The first room that holds a node whose key equals UnitKey is entered at that
                    // node. If no room matches, the hero stays where it is.
                    MOD_Entity_Node tarElement = BattleHelper.WorldContent.Rooms[i].Nodes.Find(o =>
                    {
                        return o.Data.GetKey() == UnitKey;
                    });

                    if (tarElement != null)
                    {
                        await BattleHelper.MapHero.EnterRoom(BattleHelper.WorldContent.Rooms[i], tarElement.transform.position,false);
                        break;
                    }
                }
            }
        }

        public override EMapTag GetTagType()
        {
            return EMapTag.Move;
        }
    }
}
