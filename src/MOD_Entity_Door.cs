/*
 * Runs a clickable map door: it builds the options shown when the door is clicked, opens it with a
 * carried item, a skill selection or a per-skill dice check, and moves the hero to the door whose
 * SelfKey equals this door's TargetKey. The open state is kept in the save record's
 * DoorRelation.Open. Per-skill attempt markers go in its Records list, and an element record named
 * "UseSkillOpenDoor" hides skill options once an attempt has been made. IsExitActionOptions
 * follows the same branches as GetTagOptions to report whether any option exists. Once the door is
 * open, clicks go to OpenDoorOpt, whose callback runs EnterDoor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using GamePlayEvent;
using GamePlayEvent.Check;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using MOD;

public class MOD_Entity_Door : MOD_Entity_Node
{
    /// <summary>
    /// Returns the record registered under Key by InstallSaveRecord, or a fresh default record when
    /// none is registered.
    /// </summary>
    public DoorSaveRecordData CurrentRecordData
    {
        get
        {
            var tS = GetSaveRecord<DoorSaveRecordData>() ?? new DoorSaveRecordData();
            return tS;
        }
    }

    public void Start()
    {
        // Makes an attached collider solid rather than a trigger; a door without a collider is
        // left as it is.
        var tC = GetComponent<Collider>();
        if (tC != null)
        {
            tC.isTrigger = false;
        }
    }

    /// <summary>
    /// Base install runs first, so the save record can be read. The open state is seeded only while
    /// it is still None, which keeps a loaded Active or UnActive value; for example IsDefaultClose
    /// true seeds UnActive and false seeds Active.
    /// </summary>
    public override async Task Install(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        await base.Install(unitData, room);
        if (CurrentRecordData.DoorRelation.Open == MOD.ERecord.None)
        {
            var tOpen = GetDoorData().IsDefaultClose ? MOD.ERecord.UnActive : MOD.ERecord.Active;
            CurrentRecordData.DoorRelation.Open = tOpen;
        }
    }

    public override void InstallSaveRecord(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        // The record is created only when none exists for Key, since adding an existing key to the
        // map would throw.
        if (GetSaveRecord<DoorSaveRecordData>() == null)
        {
            // Stores the starting active flag, parent, world position and room key; a SeekerLayer
            // of None is stored as Base.
            var tData = new DoorSaveRecordData()
            {
                Loaction = new LocationRecordData
                {
                    IsActive = gameObject.activeSelf,
                    Parent = transform.parent,
                    Pos = transform.position,
                    RoomKey = room.Data.DataKey
                },
                SeekerLayer = unitData.SeekerLayer == ESeekerType.None ? ESeekerType.Base : unitData.SeekerLayer
            };
            BattleHelper.Record.AllUnitSaveRecordMap.Add(Key, tData);
        }
    }

    public MOD_Data_Door GetDoorData()
    {
        return Data as MOD_Data_Door;
    }

    /// <summary>
    /// True when a click would yield any option: base options, or, if the door's Checks pass, an
    /// open door, a carried relation item, a non-empty skill selection, a skill with no attempt
    /// marker, or FailOpts. If the Checks fail, only FailOpts count.
    /// </summary>
    public override bool IsExitActionOptions()
    {
        var tDoor = Data as MOD_Data_Door;
        if (base.IsExitActionOptions())
        {
            return true;
        }

        if (BattleHelper.TriggerChecks(tDoor.Checks, this))
        {
            if (CurrentRecordData.DoorRelation.Open == MOD.ERecord.Active) //是否已经打开
            {
                return true;
            }

            if (tDoor.Relation != null)
            {
                if (tDoor.Relation.Items.Ids.Count > 0)
                {
                    for (int i = 0; i < tDoor.Relation.Items.Ids.Count; i++)
                    {
                        if (_CheckBagCanUseItem(tDoor.Relation.Items.Ids[i]))
                        {
                            return true;
                        }
                    }
                }


                if (tDoor.Relation.SkillSelect != null)
                {
                    // A skill selection counts only when at least one of its four check or pass
                    // lists is non-empty.
                    if (tDoor.Relation.SkillSelect.CheckSelect.BestChecks.Count != 0 ||
                        tDoor.Relation.SkillSelect.CheckSelect.GenerallyChecks.Count != 0 ||
                        tDoor.Relation.SkillSelect.CheckSelect.BadChecks.Count != 0 ||
                        tDoor.Relation.SkillSelect.CheckSelect.PassSelects.Count != 0)
                    {
                        return true;
                    }
                }

                if (tDoor.Relation.Skills.Count > 0) //是门上是否有鉴定按钮
                {
                    for (int i = 0; i < tDoor.Relation.Skills.Count; i++)
                    {
                        // The marker key joins a prefix with the skill type name, so a skill type
                        // X gives "DoorRelation_X". It must match the key that the GetTagOptions
                        // callback adds.
                        var tRecordKey = "DoorRelation_" + tDoor.Relation.Skills[i].SkillType.ToString();
                        var tRecord = CurrentRecordData.Records.Find(o => o.Key == tRecordKey);
                        if (tRecord == null)
                        {
                            return true;
                        }
                    }
                }
            }

            var tFailOpts = GetDoorData().FailOpts;
            if (tFailOpts != null && tFailOpts.Count > 0)
            {
                return true;
            }
        }
        else
        {
            // With the door's Checks failing, only the FailOpts list can still produce an option.
            var tFailOpts = GetDoorData().FailOpts;
            if (tFailOpts != null && tFailOpts.Count > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// When the Checks pass, an open door returns only the travel option. Otherwise item, selection
    /// and skill options are appended to the base options and returned if any exist. In every other
    /// case it falls through to a fresh set of base options, plus a FailOpts button where that
    /// applies.
    /// </summary>
    public override OperationViewData GetTagOptions(bool isForce = false)
    {
        var tDoor = Data as MOD_Data_Door;
        //通过门事件判断
        if (BattleHelper.TriggerChecks(tDoor.Checks, this))
        {
            if (CurrentRecordData.DoorRelation.Open == MOD.ERecord.Active)
            {
                return OpenDoorOpt();
            }

            // Base options are gathered first, so door options appear after them in the list.
            var tOperationViewData = base.GetTagOptions(isForce); //获取点击时的操作界面数据
            // Set once a skill-selection option is added, so the per-skill dice buttons below are
            // skipped and the selection takes precedence.
            var tSkillSelectAdded = false;
            if (tDoor.Relation != null)
            {
                //门上是否有道具能打开可以用使用道具开
                if (tDoor.Relation.Items.Ids.Count > 0)
                {
                    for (int i = 0; i < tDoor.Relation.Items.Ids.Count; i++)
                    {
                        // Adds one option for each relation item id found in the hero's bag. Its
                        // callback marks the door open and enters it at once.
                        if (_CheckBagCanUseItem(tDoor.Relation.Items.Ids[i]) == true)
                        {
                            var tOpts = new OperationViewData.OptionViewData();
                            tOpts.OptionNameKey = new TextParamPlotViewData();
                            tOpts.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
                            {
                                InputText = "门交互_使用道具"
                            };
                            tOpts.OptionNameKey.Params = new List<object>();
                            // The item's name from ItemFactory fills the parameter of the
                            // localized option text.
                            tOpts.OptionNameKey.Params.Add(Singleton<ResManager>.Instance.ItemFactory
                                .Find(tDoor.Relation.Items.Ids[i]).ItemName);
                            tOpts.Callback = async () =>
                            {
                                CurrentRecordData.DoorRelation.Open = MOD.ERecord.Active;
                                await EnterDoor();
                            };
                            tOperationViewData.Options.Add(tOpts);
                        }
                    }
                }

                if (tDoor.Relation.SkillSelect != null)
                {
                    if (tDoor.Relation.SkillSelect.CheckSelect.BestChecks.Count != 0 ||
                        tDoor.Relation.SkillSelect.CheckSelect.GenerallyChecks.Count != 0 ||
                        tDoor.Relation.SkillSelect.CheckSelect.BadChecks.Count != 0 ||
                        tDoor.Relation.SkillSelect.CheckSelect.PassSelects.Count != 0)
                    {
                        // Gated by the element record, so the option disappears after any skill
                        // attempt on this door.
                        if (CheckUseSkillOpen())
                        {
                            var tOpts = new OperationViewData.OptionViewData();
                            tOpts.OptionNameKey = new TextParamPlotViewData();
                            tOpts.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
                            {
                                InputText = "门交互_使用技能"
                            };
                            tOpts.OptionNameKey.Params = new List<object>();
                            tOpts.OptionNameKey.Params.Add(
                                new LocalizationGlobalKeyData()
                                {
                                    InputText = "技能",
                                }
                            );
                            tOpts.Callback = async () =>
                            {
                                BaseSelectData tSelectData = null;
                                Game.BattleRole tSelectRole = null;
                                // Run reports the chosen check data and role through the callback.
                                // If either stays null, nothing happens and no record is saved.
                                await tDoor.Relation.SkillSelect.CheckSelect.Run(
                                    (o, r) =>
                                    {
                                        tSelectData = o;
                                        tSelectRole = r;
                                    }, BattleHelper.MapHero, true, true, new LocalizationGlobalKeyData()
                                    {
                                        InputText = "开门"
                                    });
                                if (tSelectData != null && tSelectRole != null)
                                {
                                    var tResult = EDiceResult.None;
                                    await tSelectData.GetResult(
                                        t => { tResult = t; }, tSelectRole, true);
                                    // GreatSuccess, Success and DiffSuc all take the success path,
                                    // and GreatFail and Fail take the failure path. Any other
                                    // result triggers nothing, but the attempt is still recorded
                                    // below.
                                    switch (tResult)
                                    {
                                        case EDiceResult.GreatSuccess:
                                        case EDiceResult.Success:
                                        case EDiceResult.DiffSuc:
                                            // The selection's own SuccessOpts run first, then the
                                            // SuccessOpts gathered from every relation skill. The
                                            // door is marked open only after both have run, just
                                            // before entering.
                                            var tSucOpts = GetOldSucOpts(EDiceResult.Success);
                                            await BattleHelper.TriggerOpts(tDoor.Relation.SkillSelect.SuccessOpts, this);
                                            await BattleHelper.TriggerOpts(tSucOpts, this);
                                            CurrentRecordData.DoorRelation.Open = MOD.ERecord.Active;
                                            await EnterDoor();
                                            break;
                                        case EDiceResult.GreatFail:
                                        case EDiceResult.Fail:
                                            var tFailOpts = GetOldSucOpts(EDiceResult.Fail);
                                            await BattleHelper.TriggerOpts(tDoor.Relation.SkillSelect.FailOpts, this);
                                            await BattleHelper.TriggerOpts(tFailOpts, this);
                                            break;
                                    }

                                    // Saved whatever the result, so CheckUseSkillOpen then returns
                                    // false and no skill option is offered again.
                                    SaveUseSkillRecord();
                                }
                            };
                            tOperationViewData.Options.Add(tOpts);
                            tSkillSelectAdded = true;
                        }
                    }
                }

                // Per-skill buttons appear only when no selection option was added and no skill
                // attempt is recorded. Each skill without its own attempt marker gets one button.
                if (!tSkillSelectAdded && tDoor.Relation.Skills.Count > 0 && CheckUseSkillOpen()) //门上是否有鉴定按钮
                {
                    for (int i = 0; i < tDoor.Relation.Skills.Count; i++)
                    {
                        var tRecordKey = "DoorRelation_" + tDoor.Relation.Skills[i].SkillType.ToString();
                        var tRecord = CurrentRecordData.Records.Find(o => o.Key == tRecordKey);

                        if (tRecord == null)
                        {
                            var tOpts = new OperationViewData.OptionViewData();
                            tOpts.OptionDes = new OptionDetailedDes();
                            tOpts.ActionType |= EOperationActionType.DoubleAction;
                            // With an empty OptionName, the generic skill text is used with the
                            // skill's localized name as its parameter. Otherwise the configured
                            // name is used with no parameters.
                            if (string.IsNullOrEmpty(tDoor.Relation.Skills[i].OptionName.InputText))
                            {
                                tOpts.OptionNameKey = new TextParamPlotViewData();
                                tOpts.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
                                {
                                    InputText = "门交互_使用技能"
                                };
                                tOpts.OptionNameKey.Params = new List<object>();
                                tOpts.OptionNameKey.Params.Add(BattleHelper.GetLocalizationKeyData(tDoor.Relation
                                    .Skills[i].SkillType));
                            }
                            else
                            {
                                tOpts.OptionNameKey = new TextParamPlotViewData();
                                tOpts.OptionNameKey.KeyData = tDoor.Relation.Skills[i].OptionName;
                            }

                            // Copies the element into a local so the callback keeps this skill. A
                            // captured loop index would be read after the loop ends, when it
                            // equals Count.
                            var skill = tDoor.Relation.Skills[i];
                            tOpts.Callback = async () =>
                            {
                                // The marker is added before the roll, so this skill's button does
                                // not return even if the check fails or the flow is left.
                                CurrentRecordData.Records.Add(new MapRecordValue()
                                {
                                    Key = tRecordKey
                                });
                                var tDice = new DiceCheckOption()
                                {
                                    CheckSkillId = skill.SkillType,
                                    IgnoreGreatResult = false,
                                    CanUseLuck = true,
                                    EnableSelectRole = true
                                };
                                // Success marks the door open, runs the skill's SuccessOpts and
                                // then enters. Failure runs the skill's FailOpts and reopens this
                                // door's option panel, so the player can pick another option.
                                var tSucOpts = new List<BaseOption>();
                                tSucOpts.Add(new CallbackOption
                                {
                                    Callback = async () =>
                                    {
                                        CurrentRecordData.DoorRelation.Open = MOD.ERecord.Active;
                                        if (skill.SuccessOpts != null) await BattleHelper.TriggerOpts(skill.SuccessOpts, this);
                                        await EnterDoor();
                                    }
                                });
                                var tFailOpts = new List<BaseOption>();
                                tFailOpts.Add(new CallbackOption
                                {
                                    Callback = async () =>
                                    {
                                        if (skill.FailOpts != null) await BattleHelper.TriggerOpts(skill.FailOpts, this);
                                        await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(
                                            this);
                                    }
                                });
                                tDice.ConfigResultFuncs = new MOD.ResultFuncData();
                                tDice.ConfigResultFuncs.SuccessOpts = new List<BaseOption>();
                                tDice.ConfigResultFuncs.SuccessOpts.AddRange(tSucOpts);
                                tDice.ConfigResultFuncs.FailOpts = new List<BaseOption>();
                                tDice.ConfigResultFuncs.FailOpts.AddRange(tFailOpts);
                                // The dice check allows luck and role selection and dispatches to
                                // the two lists above through ConfigResultFuncs. The element
                                // record is saved once the check returns.
                                await tDice.Enter(this);
                                SaveUseSkillRecord();
                            };
                            tOperationViewData.Options.Add(tOpts);
                        }
                    }
                }
            }

            // An empty list falls through to the fallback, which builds a separate set of base
            // options.
            if (tOperationViewData.Options.Count > 0)
            {
                return tOperationViewData;
            }
        }

        tDoor = Data as MOD_Data_Door;
        var tOptionsData = base.GetTagOptions(isForce); //获取点击时的操作界面数据
        var tFailOpt = GetDoorData().FailOpts;
        // The fallback button is added only when the base options are empty and the door has
        // FailOpts.
        if (tOptionsData.Options.Count == 0 && tFailOpt != null && tFailOpt.Count > 0)
        {
            // For a single CheckOption, its checks are evaluated now. If all are reached and
            // SuccessOpts is empty, or one fails and FailOpts is empty, the button would do
            // nothing, so the base options are returned unchanged.
            if (tFailOpt.Count == 1)
            {
                if (tFailOpt[0] is CheckOption checkOpt)
                {
                    var tcheck = checkOpt.Checks.Find(o => !o.IsReach(this));
                    if (tcheck == null) //成功事件
                    {
                        if (checkOpt.SuccessOpts.Count == 0)
                        {
                            return tOptionsData;
                        }
                    }
                    else
                    {
                        if (checkOpt.FailOpts.Count == 0)
                        {
                            return tOptionsData;
                        }
                    }
                }
            }

            var tOpts = new OperationViewData.OptionViewData();
            tOpts.OptionNameKey = new TextParamPlotViewData();
            // A non-empty configured button name is used as the label; otherwise the default key
            // is used.
            if (tDoor.Localization_ButtonName != null &&
                !string.IsNullOrEmpty(tDoor.Localization_ButtonName.InputText))
            {
                tOpts.OptionNameKey.KeyData = tDoor.Localization_ButtonName;
            }
            else
            {
                tOpts.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
                {
                    InputText = "查看"
                };
            }

            tOpts.Callback = async () => { await BattleHelper.TriggerOpts(tFailOpt, this); };
            tOptionsData.Options.Add(tOpts);
        }

        return tOptionsData;
    }

    /// <summary>
    /// Scans the scene hero's current items for a matching Id, skipping null entries. Returns false
    /// when there is no scene hero, no role or no items.
    /// </summary>
    private bool _CheckBagCanUseItem(int id)
    {
        var tRole = BattleHelper.SceneHeroData;
        if (tRole == null || tRole.Role == null)
            return false;
        var tItems = tRole.Role.GetCurrentAllItem();
        if (tItems != null && tItems.Count > 0)
        {
            for (int i = 0; i < tItems.Count; i++)
            {
                var tItem = tItems[i];
                if (tItem != null)
                {
                    if (tItem.Id == id)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Builds the travel option from the target door found by TargetKey in MapContent. If that door
    /// is missing, an error is logged and only the base options are returned.
    /// </summary>
    public OperationViewData OpenDoorOpt()
    {
        var tDoor = Data as MOD_Data_Door;
        var tOperationViewData = base.GetTagOptions(); //获取点击时的操作界面数据
        var tOpts = new OperationViewData.OptionViewData();
        tOpts.OptionDes = new OptionDetailedDes();
        tOpts.ActionType |= EOperationActionType.DoubleAction;
        var tDoorTarget = BattleHelper.MapContent.GetDoor(tDoor.TargetKey);
        if (tDoorTarget == null)
        {
            Debug.LogError("找不到门对象：" + tDoor.TargetKey);
            return tOperationViewData;
        }

        // The target room's localized name becomes the parameter of the destination text.
        var tLocalizationKeyData = tDoorTarget.Room.RoomEntity.Config.Localization_RoomName;

        tOpts.OptionNameKey = new TextParamPlotViewData();
        tOpts.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = "去往房间提示"
        };
        tOpts.OptionNameKey.Params = new List<object>();
        tOpts.OptionNameKey.Params.Add(tLocalizationKeyData);
        // A missing icon config or an empty key falls back to the move-mark icon.
        if (tDoor.Button_IconTip == null || string.IsNullOrEmpty(tDoor.Button_IconTip.Key))
        {
            tOpts.OptionIcon.Key = ("optionPanel_moveMark");
        }
        else
        {
            tOpts.OptionIcon.Key = (tDoor.Button_IconTip.Key);
        }

        // A configured button name replaces the destination key, while the room-name parameter
        // stays in Params.
        if (tDoor.Localization_ButtonName != null && !string.IsNullOrEmpty(tDoor.Localization_ButtonName.InputText))
        {
            tOpts.OptionNameKey.KeyData = tDoor.Localization_ButtonName;
        }

        if (tDoor.Localization_ButtonDes != null && !string.IsNullOrEmpty(tDoor.Localization_ButtonDes.InputText))
        {
            tOpts.OptionDes.OtherDes = tDoor.Localization_ButtonDes.GetValue();
        }

        // This assignment replaces the flags set above, leaving only NoTitle and SwitchScene.
        tOpts.ActionType = EOperationActionType.NoTitle | EOperationActionType.SwitchScene;
        tOpts.Callback = async () => { await EnterDoor(); };

        tOperationViewData.Options.Add(tOpts);
        return tOperationViewData;
    }

    public async Task EnterDoor()
    {
        // A valid InsertOpt runs alone and skips both option lists and the room move. Otherwise
        // AfterOpts runs, then the hero moves, then BeforeOpts runs.
        var doorData = Data as MOD_Data_Door;
        if (doorData.InsertOpt != null && doorData.InsertOpt.IsValid(this))
        {
            await doorData.InsertOpt.Run(this);
        }
        else
        {
            // The lists are named the other way round: AfterOpts is the one labelled "进门前"
            // (before entry) in MOD_Data_Door, BeforeOpts the one labelled "进门后".
            if (doorData.AfterOpts != null)
            {
                await BattleHelper.TriggerOpts(doorData.AfterOpts, this);
            }

            await _EnterRoom(BattleHelper.MapHero);
            if (doorData.BeforeOpts != null)
            {
                await BattleHelper.TriggerOpts(doorData.BeforeOpts, this);
            }
        }
    }

    public async Task EnterRoom(MOD_Entity_Role role, bool isShowLoad = true)
    {
        // Moves the given role to the first door in any world room whose SelfKey equals this
        // door's TargetKey. Nothing happens if no door matches.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            var room = BattleHelper.WorldContent.Rooms[i];
            var targetDoor = room.Doors.Find(o => o.GetDoorData().SelfKey == GetDoorData().TargetKey);
            if (targetDoor != null)
            {
                // A loading screen is shown only for a hero and only when the caller asked for
                // one.
                isShowLoad = role is MOD_Entity_Hero & isShowLoad;
                await role.EnterRoom(room, targetDoor.transform.position, isShowLoad);
                break;
            }
        }
    }

    private async Task _EnterRoom(MOD_Entity_Hero roleModel)
    {
        // Same door lookup as EnterRoom, but used for the map hero with a state change around the
        // move.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            var room = BattleHelper.WorldContent.Rooms[i];
            var targetDoor = room.Doors.Find(o => o.GetDoorData().SelfKey == GetDoorData().TargetKey);
            if (targetDoor != null)
            {
                // The hero is held in Action and forced Idle while it changes rooms.
                roleModel.CurrentPlayerState = EPlayerState.Action;
                roleModel.EnterState(EMapRoleState.Idle, true);
                await roleModel.EnterRoom(room, targetDoor.transform.position);
                // Reset to None only if the state is still Action, so a state set during the room
                // entry is kept.
                if (roleModel.CurrentPlayerState == EPlayerState.Action)
                {
                    roleModel.CurrentPlayerState = EPlayerState.None;
                }

                break;
            }
        }
    }

    /// <summary>
    /// 通过检定结果获取
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public List<BaseOption> GetOldSucOpts(EDiceResult result)
    {
        // Gathers the matching options from every relation skill, not only the one used. Only
        // Success and Fail match; any other result, or Data that is not a door, gives an empty
        // list. For example, two skills with one SuccessOpt each give a list of two.
        var tOpts = new List<BaseOption>();
        var tDoor = Data as MOD_Data_Door;
        if (tDoor == null)
        {
            return tOpts;
        }

        if (tDoor.Relation.Skills.Count > 0) //门上是否有鉴定按钮
        {
            for (int i = 0; i < tDoor.Relation.Skills.Count; i++)
            {
                var tSkill = tDoor.Relation.Skills[i];
                switch (result)
                {
                    case EDiceResult.Success:
                        if (tSkill.SuccessOpts != null && tSkill.SuccessOpts.Count > 0)
                        {
                            tOpts.AddRange(tSkill.SuccessOpts);
                        }

                        break;
                    case EDiceResult.Fail:
                        if (tSkill.FailOpts != null && tSkill.FailOpts.Count > 0)
                        {
                            tOpts.AddRange(tSkill.FailOpts);
                        }
                        break;
                }
            }
        }


        return tOpts;
    }

    public bool CheckUseSkillOpen()
    {
        // No stored element record means a skill attempt is still allowed on this door.
        var tData = RecordHelper.LoadRecord("UseSkillOpenDoor", GamePlayEvent.Record.ERecordType.Element, this);
        if (tData == null)
        {
            return true;
        }

        return false;
    }

    public void SaveUseSkillRecord()
    {
        // Saves the record only when none exists, so repeated calls write once.
        if (!CheckUseSkillOpen())
        {
            return;
        }

        RecordHelper.SaveRecord("UseSkillOpenDoor", GamePlayEvent.Record.ERecordType.Element, this);
    }

    public override string GetOldSaveKey(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        // Falls back to a MOD_Data_Door component on this object when unitData is not a door.
        var tLocationData = unitData as MOD_Data_Door;
        if (tLocationData == null)
            tLocationData = GetComponent<MOD_Data_Door>();
        // Builds the key from the room data key, the object name and SelfKey, so room "R1", object
        // "Door" and SelfKey "A" give "R1_Door_A".
        return room.Data.DataKey + "_" + gameObject.name + "_" + tLocationData.SelfKey;
    }
}
