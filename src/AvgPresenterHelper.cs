/*
 * Converts game events into plot view data objects for the text-mode story view: narration,
 * dialogue, dice and sanity checks, opposed checks, HP changes, room moves, battle results and
 * story text. Each entry is either shown through the AvgPresenter singleton or only recorded
 * through AddPlotDataSave. The static flags and the IsAvgMode and IsAvgRoomBreak properties decide
 * whether text-mode output fits the current screen state. Recording goes through AddPlotDataSave,
 * which buffers into TmpPlotList while EnterWaitList is true. Setting EnterWaitList back to false
 * flushes that buffer into the game's TextRecordDatas, or drops it if IsClearWaitList was set.
 * String helpers split narration and dialogue text into groups, strip rich-text tags and format
 * dice roll histories with colour tags.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// All state is static, so the flags and the buffer below are shared by every caller in the
/// process.
/// </summary>
public static class AvgPresenterHelper
{
    /// <summary>
    /// Within this class it is read only by IsShowAvgChangeTip, where true suppresses the change
    /// tip even while text mode is running.
    /// </summary>
    public static bool IsAvgReStartState = false;
    /// <summary>
    /// Consumed by the EnterWaitList setter. When the wait ends while this is true, every buffered
    /// record is discarded instead of saved, and the flag is reset to false.
    /// </summary>
    public static bool IsClearWaitList = false;
    /// <summary>
    /// Backing field for EnterWaitList. The setter, not this field, runs the flush logic, so other
    /// code should change the value through the property.
    /// </summary>
    private static bool _enterWaitList = false;
    
    /// <summary>
    /// Records passed to AddPlotDataSave while EnterWaitList is true collect here in call order.
    /// They reach TextRecordDatas only when EnterWaitList is set back to false.
    /// </summary>
    public static List<BasePlotViewData> TmpPlotList = new List<BasePlotViewData>();

    /// <summary>
    /// True only when an AvgPresenter exists and is running and neither the shop panel nor the map
    /// event panel is open.
    /// </summary>
    public static bool IsAvgMode
    {
        get
        {
            // Checking HasInstance first makes a missing presenter give false rather than reaching
            // for Instance.
            if (!MonoSingleton<AvgPresenter>.HasInstance)
                return false;

            if (!MonoSingleton<AvgPresenter>.Instance.IsRun)
                return false;

            if (PrefabSingleton<UIShopPanel>.HasInstance && PrefabSingleton<UIShopPanel>.Instance.IsOpen)
                return false;

            if (PrefabSingleton<UIMapEventPanel>.HasInstance && PrefabSingleton<UIMapEventPanel>.Instance.IsOpen)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Narrows IsAvgMode further: the tip is also hidden while the restart flag is set, while a
    /// save is loading, and while the launcher is going back or returning to login.
    /// </summary>
    public static bool IsShowAvgChangeTip
    {
        get
        {
            if (!IsAvgMode)
                return false;
            
            if (IsAvgReStartState)
                return false;

            // A missing SaveManager or Launcher does not block the tip; only a present instance in
            // one of those states does.
            if (Singleton<SaveManager>.HasInstance)
            {
                if (Singleton<SaveManager>.Instance.IsLoading || Singleton<SaveManager>.Instance.IsLoadData)
                    return false;
            }

            if (MonoSingleton<Launcher>.HasInstance)
            {
                if (MonoSingleton<Launcher>.Instance.IsBacking || MonoSingleton<Launcher>.Instance.IsBackLogin)
                    return false;
            }

            return true;
        }
    }
    
    /// <summary>
    /// True when text-mode room output should stop: the module clear panel is open, the launcher is
    /// going back or returning to login, or text mode is not active. The clear-panel and launcher
    /// checks come first, so either one alone returns true even while IsAvgMode holds.
    /// </summary>
    public static bool IsAvgRoomBreak
    {
        get
        {
            if (PrefabSingleton<UIModuleClearPanel>.HasInstance && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
                return true;
            
            if (MonoSingleton<Launcher>.HasInstance)
            {
                if (MonoSingleton<Launcher>.Instance.IsBacking || MonoSingleton<Launcher>.Instance.IsBackLogin)
                {
                    return true;
                }
            }

            if (!IsAvgMode)
                return true;

            return false;
        }
    }

    /// <summary>
    /// With a closeup texture key, builds a texture entry and a narrator entry. These are either
    /// saved in that order or shown together through ShowNarrCloseSprData. Without a key, only the
    /// narrator entry is built. A null option does nothing.
    /// </summary>
    public static async Task ShowNarratorToTextMode(GamePlayEvent.ShowNarratorOption narratorOption, bool isOnlySave = false)
    {
        if (narratorOption == null)
            return;
        
        // A reference object with an empty Key counts as no closeup, the same as a null reference.
        if (narratorOption.ShowReference != null && !string.IsNullOrEmpty(narratorOption.ShowReference.Key))
        {
            TexturePlotViewData textureShowData = new TexturePlotViewData();
            // The stored reference is a fresh object holding only Key and ReferenceType, so later
            // edits to the option's reference do not reach the record.
            textureShowData.CloseupSprite = CopyAndNewTextureData(narratorOption.ShowReference);
       
            TextContentNarratorPlotViewData narratorShowData = new TextContentNarratorPlotViewData();
            narratorShowData.OverrideSpeaker = narratorOption.IsOverrideSpeeker;
            narratorShowData.KeyData = narratorOption.Localization_Des;
            narratorShowData.IsNarrator = true;

            // The save-only path contains no await, so it finishes before the method's task is
            // returned.
            if (isOnlySave)
            {
                AddPlotDataSave(textureShowData);
                AddPlotDataSave(narratorShowData);
            }
            else
                await MonoSingleton<AvgPresenter>.Instance.ShowNarrCloseSprData(textureShowData, narratorShowData);
        }
        else
        {
            // Same narrator fields as the closeup branch, so the text looks identical with or
            // without a picture.
            TextContentNarratorPlotViewData narratorShowData = new TextContentNarratorPlotViewData();
            narratorShowData.OverrideSpeaker = narratorOption.IsOverrideSpeeker;
            narratorShowData.KeyData = narratorOption.Localization_Des;
            narratorShowData.IsNarrator = true;
            
            if (isOnlySave)
                AddPlotDataSave(narratorShowData);
            else
                await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(narratorShowData, true);
        }
    }
    
    /// <summary>
    /// Routes one timeline dialogue entry into text mode. Narrator entries are rebuilt as a
    /// ShowNarratorOption and passed to ShowNarratorToTextMode. Other entries become a
    /// RoleDialogData with direction, speaker, name and head icon resolved from the target role. A
    /// null entry does nothing.
    /// </summary>
    public static async Task ShowDialogToTextMode(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData eachData, MOD_Entity_BaseUnit element, bool isOnlySave = false)
    {
        if (eachData == null)
            return;
        
        if (eachData.IsNarrator)
        {
            // Only the closeup, speaker flag and description are carried over, so other fields of
            // the dialogue entry do not affect narrator output.
            GamePlayEvent.ShowNarratorOption newNarratorOption = new GamePlayEvent.ShowNarratorOption();
            if (eachData.CloseupReference != null && !string.IsNullOrEmpty(eachData.CloseupReference.Key))
            {
                newNarratorOption.ShowReference = new TextureResourceReference();
                newNarratorOption.ShowReference = CopyAndNewTextureData(eachData.CloseupReference);
            }

            newNarratorOption.IsOverrideSpeeker = eachData.OverrideSpeaker;
            newNarratorOption.Localization_Des = eachData.Localization_DesKey;
            await ShowNarratorToTextMode(newNarratorOption, isOnlySave);
        }
        else
        {
            //表情为none时不显示
            if (eachData.ShowType == UIDialogBoxElement.EType.Expression || eachData.Data == null)
                return;

            // Any exception while building or showing the role line is logged with its stack trace
            // and swallowed, so the caller continues and nothing is added for that line.
            try
            {
                RoleDialogData roleDialogData = new RoleDialogData();
                roleDialogData.KeyData = eachData.Data.Localization_DesKey;
                roleDialogData.IsPsychology = eachData.Data.Type == GamePlayEvent.TimeLine.DialogBoxData.EType.Psychology;
                // A null target role counts as an NPC. The line is marked non-NPC only when a
                // target exists and reports IsHero.
                roleDialogData.IsNpc = eachData.Target_Role != null && eachData.Target_Role.IsHero ? false : true;
                MOD_Entity_Role role = null;
                if (eachData.Target_Role != null)
                {
                    // The target is resolved relative to the supplied element, so the same entry
                    // can resolve to different roles depending on the caller.
                    role = eachData.Target_Role.GetTargetRole(element);
                }

                // When no role resolves, only text key, psychology flag and NPC flag are set.
                // Direction, speaker, name and head icon keep their defaults.
                if (role != null)
                {
                    //对话转向,填写人物朝向
                    if (eachData.Dir != GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.None)
                    {
                        roleDialogData.RoleDir = eachData.Dir;
                        role.FreshDir(eachData.Dir == GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Left
                            ? ERoleDir.Left
                            : ERoleDir.Right);
                    }
                    else
                    {
                        // With no explicit direction, the role's recorded location direction is
                        // used. Fixed is shown as Right, so, for example, a role stored as Fixed
                        // speaks from the right side.
                        ERoleDir curRoleDir = ERoleDir.Fixed;
                        if (role != null)
                        {
                            curRoleDir = role.CurrentRecordData.Loaction.Dir;
                        }

                        switch (curRoleDir)
                        {
                            case ERoleDir.Left:
                                roleDialogData.RoleDir = GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Left;
                                break;
                            case ERoleDir.Right:
                                roleDialogData.RoleDir = GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Right;
                                break;
                            case ERoleDir.Fixed:
                                roleDialogData.RoleDir = GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Right;
                                break;
                        }
                    }
                    
                    //支持角色重命名
                    if (string.IsNullOrEmpty(eachData.Data.OverrideSpeaker))
                    {
                        if (role.Model != null)
                        {
                            roleDialogData.OverrideSpeaker = role.Model.Speaker;
                        }
                    }
                    else
                        roleDialogData.OverrideSpeaker = eachData.Data.OverrideSpeaker;
                    
                    // NameKeyData is read without a null check on roleData. An exception here is
                    // caught by the surrounding handler and the line is not shown.
                    RoleData roleData = role.GetRoleData();
                    roleDialogData.RoleNameKeyData = roleData.NameKeyData;
                    // The name is replaced only when the override has non-empty InputText. An
                    // override object with empty text keeps the role's own name.
                    if (eachData.Data != null && eachData.Data.Override_Localization_Name != null && !string.IsNullOrEmpty(eachData.Data.Override_Localization_Name.InputText))
                    {
                        roleDialogData.RoleNameKeyData = eachData.Data.Override_Localization_Name;
                    }

               
                    // Head icon priority: the dialogue's own head reference, then a copy of
                    // roleData.HeadIcon, then an entry from the model's HeadIcons. IsCloseHead
                    // skips all three and leaves HeadSprite at its default.
                    if (!eachData.IsCloseHead)
                    {
                        //先显示头像信息自带的头像；如果头像信息中没有头像再显示角色的头像
                        if (eachData.Data.OverHeadReferenece != null && !string.IsNullOrEmpty(eachData.Data.OverHeadReferenece.Key))
                        {
                            roleDialogData.HeadSprite = CopyAndNewTextureData(eachData.Data.OverHeadReferenece);
                        }
                        else
                        {
                            if (roleData.HeadIcon != null)
                            {
                                roleDialogData.HeadSprite = CopyAndNewTextureData(roleData.HeadIcon);
                            }

                            // Falls through to the model list both when the role has no HeadIcon
                            // and when its copied Key is empty.
                            if (roleDialogData.HeadSprite == null || string.IsNullOrEmpty(roleDialogData.HeadSprite.Key))
                            {
                                if (role.Model != null && role.Model.HeadIcons != null)
                                {
                                    // A non-empty HeadIconStr selects the first icon whose
                                    // MatchParames contains it. Otherwise the first icon whose
                                    // Type equals the dialogue's Expression is used. List.Find
                                    // returns null when nothing matches.
                                    HeadIconData headIconData = null;
                                    if (!string.IsNullOrEmpty(eachData.Data.HeadIconStr))
                                    {
                                        headIconData = role.Model.HeadIcons.Find(o =>
                                            o.MatchParames != null && o.MatchParames.Contains(eachData.Data.HeadIconStr));
                                    }
                                    else
                                    {
                                        headIconData = role.Model.HeadIcons.Find(o =>
                                            o.Type == eachData.Data.Expression);
                                    }

                                    // A match whose reference is null or has an empty key leaves
                                    // HeadSprite as it was.
                                    if (headIconData != null && headIconData.IconResference != null
                                        && !string.IsNullOrEmpty(headIconData.IconResference.Key))
                                    {
                                        roleDialogData.HeadSprite = CopyAndNewTextureData(headIconData.IconResference);
                                    }
                                }
                            }
                        }
                    }
                }

                // The second argument to AddAndShowData is true here, as in most callers in this
                // class; only the room-move entry passes false.
                if (isOnlySave)
                    AddPlotDataSave(roleDialogData);
                else
                    await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(roleDialogData, true);
            }
            catch (System.Exception error)
            {
                UnityEngine.Debug.LogError(error.Message + "\n" + error.StackTrace);
            }
        }
    }
    
    /// <summary>
    /// Shows one DialogBoxData line for an NPC. The line is always marked NPC and there is no
    /// save-only path. Errors are logged with the message only and swallowed, so nothing is shown
    /// on failure. A null dialogData does nothing.
    /// </summary>
    public static async Task ShowDialogToTextMode(GamePlayEvent.TimeLine.DialogBoxData dialogData, MOD_Entity_Npc npc)
    {
        if (dialogData == null)
            return;

        try
        {
            RoleDialogData roleDialogData = new RoleDialogData();
            roleDialogData.KeyData = dialogData.Localization_DesKey;
            roleDialogData.IsNpc = true;
            
            RoleData roleData = npc.GetRoleData();
            if (roleData != null)
            {
                // The role's HeadIcon is assigned directly, not through CopyAndNewTextureData as
                // in the other overload.
                roleDialogData.HeadSprite = roleData.HeadIcon;
            }
            
            MOD_Entity_Role role = null;
            // The direction comes from the NPC model's map model. A null model throws, and the
            // catch below handles it.
            role = npc.Model.MapModel;

            ERoleDir curRoleDir = ERoleDir.Fixed;
            if (role != null)
            {
                curRoleDir = role.CurrentRecordData.Loaction.Dir;
            }

            // Same mapping as the other overload: Fixed falls back to Right.
            switch (curRoleDir)
            {
                case ERoleDir.Left:
                      roleDialogData.RoleDir = GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Left;
                      break;
                case ERoleDir.Right:
                      roleDialogData.RoleDir = GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Right;
                      break;
                case ERoleDir.Fixed:
                    roleDialogData.RoleDir = GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Right;
                    break;
            }
            
            await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(roleDialogData, true);
        }
        catch (System.Exception error)
        {
            UnityEngine.Debug.LogError(error.Message);
        }
    }

    /// <summary>
    /// Writes one dice check record built from a fixed localization key and six positional
    /// parameters: role name, check mode, target result, rolled result, roll text and outcome.
    /// </summary>
    public static async Task ShowDiceCheckToTextMode(Game.BattleRole checkRole, LocalizationKeyData checkModeKey, EDiceResult targetResult, EDiceResult checkResult, string valueStr)
    {
        string contentKey = "文字团技能检定记录显示";
        var roleKeyData = checkRole.Data.NameKeyData;
        var targetResultKey = BattleHelper.GetLocalizationKey(targetResult);
        var checkResultKey = BattleHelper.GetLocalizationKey(checkResult);
        // Picks the first outcome string when the rolled result's level is at least the target's.
        // For example, a check level of 3 against a target of 2 picks the first string, and 1
        // against 2 picks the second.
        var resultValue = BattleHelper.GetLevel(checkResult) >= BattleHelper.GetLevel(targetResult) ? "成功" : "失败";

        TextParamPlotViewData textParamData = new TextParamPlotViewData();
        textParamData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = contentKey
        };

        // The list order is the order the values are handed to the template, so changing it
        // changes which value lands in each slot.
        textParamData.Params = new List<object>()
        {
            roleKeyData,
            checkModeKey,
            targetResultKey,
            checkResultKey,
            valueStr,
            resultValue
        };

        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(textParamData,true);
    }
    
    /// <summary>
    /// Shows one dice check line per result, awaiting each so the lines appear in list order. A
    /// null list throws.
    /// </summary>
    public static async Task ShowMultipleCheckToTextMode(List<MultipleResultData> resultDatas, LocalizationKeyData checkModeKey)
    {
        for (int i = 0; i < resultDatas.Count; i++)
        {
            var resultData = resultDatas[i];
            var logStr = string.Empty;
            // With no recorded rolls, only the final value is shown. With rolls, GetRollHistoryLog
            // adds the discarded rolls in colour.
            if (resultData.RollValues == null || resultData.RollValues.Count <= 0)
            {
                logStr = resultData.RollResultValue.ToString();
            }
            else
            {
                logStr = GetRollHistoryLog(resultData.RollValues, resultData.IsRewardDice, resultData.RollResultValue);
            }
            
            await ShowDiceCheckToTextMode(resultData.CheckRole, checkModeKey, resultData.CheckDiffResult, resultData.CheckResult, logStr);
        }
    }
    
    /// <summary>
    /// Like a dice check, but uses the sanity template and nine parameters. The role name appears a
    /// second time before the deducted amount and the current sanity value. RollValues must be
    /// non-null here, because GetRollHistoryLog reads its Count without a check.
    /// </summary>
    public static async Task ShowSanCheckToTextMode(MultipleResultData resultData, LocalizationKeyData checkModeKey, int deductValue, int curSan)
    {
        var rollHistory = GetRollHistoryLog(resultData.RollValues, resultData.IsRewardDice, resultData.RollResultValue); 
        string contentKey = "文字团精神检定记录显示";
        var roleKeyData = resultData.CheckRole.Data.NameKeyData;
        var targetResultKey = BattleHelper.GetLocalizationKey(resultData.CheckDiffResult);
        var checkResultKey = BattleHelper.GetLocalizationKey(resultData.CheckResult);
        var resultValue = BattleHelper.GetLevel(resultData.CheckResult) >= BattleHelper.GetLevel(resultData.CheckDiffResult) ? "成功" : "失败";
        TextParamPlotViewData textParamData = new TextParamPlotViewData();
        textParamData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = contentKey
        };

        textParamData.Params = new List<object>()
        {
            roleKeyData,
            checkModeKey,
            targetResultKey,
            checkResultKey,
            rollHistory,
            resultValue,
            roleKeyData,
            deductValue.ToString(),
            curSan.ToString()
        };

        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(textParamData,true);
    }
    
    /// <summary>
    /// Shows an opposed check as four entries in order: a header naming both sides and their check
    /// modes, the attacker's line, the defender's line, and the outcome chosen by IsCombatVec.
    /// </summary>
    public static async Task ShowSkillCombatToTextMode(AvgDiceCollectData atkData, AvgDiceCollectData defData, bool IsCombatVec)
    {
        LocalizationKeyData atkRoleKeyData = atkData.CheckRole.Data.NameKeyData;
        LocalizationKeyData defRoleKeyData = defData.CheckRole.Data.NameKeyData;
        var contentKey = "文字团对抗检定记录显示";
        TextParamPlotViewData textParamData = new TextParamPlotViewData();
        textParamData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = contentKey
        };

        textParamData.Params = new List<object>();
        textParamData.Params.Add(atkRoleKeyData);    
        textParamData.Params.Add(defRoleKeyData);    
        textParamData.Params.Add(atkData.CheckModeKey);    
        textParamData.Params.Add(defData.CheckModeKey);
        
        // The value looked up here, not the lookup key, becomes the InputText of both side
        // entries. The attacker and defender therefore share one template with four parameters
        // each.
        var globalValue = Singleton<LocalizationHandler>.Instance.GetGlobalValue("文字团对抗记录提示", "");

        TextParamPlotViewData atkPlotViewData = new TextParamPlotViewData();
        atkPlotViewData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = globalValue
        };
        atkPlotViewData.Params = new List<object>();
        atkPlotViewData.Params.Add(atkRoleKeyData);
        atkPlotViewData.Params.Add(atkData.CheckModeKey); 
        atkPlotViewData.Params.Add(BattleHelper.GetLocalizationKey(atkData.DiceResult));
        // Rolls present give the coloured history. Otherwise only the final value string is shown,
        // the same rule as ShowMultipleCheckToTextMode.
        if (atkData.RollLists != null && atkData.RollLists.Count > 0)
        {
            var rollBaseValueHistory = GetRollHistoryLog(atkData.RollLists, atkData.IsRewardDice, atkData.RollResultValue);
            atkPlotViewData.Params.Add(rollBaseValueHistory); 
        }
        else
        {
            atkPlotViewData.Params.Add(atkData.RollResultValue.ToString());
        }

        TextParamPlotViewData defPlotViewData = new TextParamPlotViewData();
        defPlotViewData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = globalValue
        };
        defPlotViewData.Params = new List<object>();
        defPlotViewData.Params.Add(defRoleKeyData);
        defPlotViewData.Params.Add(defData.CheckModeKey);
        defPlotViewData.Params.Add(BattleHelper.GetLocalizationKey(defData.DiceResult));
        if (defData.RollLists != null && defData.RollLists.Count > 0)
        {
            var rollBaseValueHistory = GetRollHistoryLog(defData.RollLists, defData.IsRewardDice, defData.RollResultValue);
            defPlotViewData.Params.Add(rollBaseValueHistory); 
        }
        else
        {
            defPlotViewData.Params.Add(defData.RollResultValue.ToString());
        }

        // Looked up the same way as the side template; its single parameter is one of two fixed
        // outcome strings.
        var resultStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("文字团对抗结果记录", "");
            
        TextParamPlotViewData resultPlotViewData = new TextParamPlotViewData();
        resultPlotViewData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = resultStr
        };
        resultPlotViewData.Params = new List<object>();
        if (IsCombatVec)
        {
            resultPlotViewData.Params.Add("成功");
        }
        else
        {
            resultPlotViewData.Params.Add("失败"); 
        }
        
        // Each AddAndShowData is awaited before the next starts, so the four entries never
        // interleave.
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(textParamData, true);
        
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(atkPlotViewData, true);

        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(defPlotViewData, true);

        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(resultPlotViewData, true);
    }
    
    /// <summary>
    /// Always empties the text scene first, even when content or its title is missing. A null or
    /// empty title leaves the scene blank.
    /// </summary>
    public static async Task ShowClearAvgPanel(GamePlayEvent.ModuleGamePlay.ClearAvgShowContent content)
    {
        await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowEmptyScene();
        if (content == null || content.Title == null || string.IsNullOrEmpty(content.Title.InputText))
            return;
       
        var newData = new TextParamTitlePlotViewData();
        newData.IsTitle = true;
        newData.KeyData = content.Title;
        
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newData, true);
    }
    
    /// <summary>
    /// Records an HP change as a damage or heal line with the absolute difference. For example, 30
    /// to 22 uses the first template with "8", and 22 to 30 uses the second with "8". Equal values
    /// add nothing.
    /// </summary>
    public static async Task ShowHpChangeToTextMode(LocalizationKeyData actionName, LocalizationKeyData roleName,
        int upValue, int nextValue)
    {
        var rechangeStr = string.Empty;
        var changeValue = 0;
        
        if (upValue > nextValue)
        {
            changeValue = upValue - nextValue;
            rechangeStr = "文字团扣血提示";
        }
        else if (upValue < nextValue)
        {
            changeValue = nextValue - upValue;
            rechangeStr = "文字团加血提示";
        }
        else
        {
            return;
        }

        TextParamPlotViewData newInsertData = new TextParamPlotViewData();
        newInsertData.Params = new List<object>();
        newInsertData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = rechangeStr
        };

        newInsertData.Params.Add(actionName);
        newInsertData.Params.Add(roleName);
        newInsertData.Params.Add(changeValue.ToString());
        
        // The presenter flag is raised before the add, so the presenter sees it while handling
        // this entry.
        MonoSingleton<AvgPresenter>.Instance.IsActionInsertEle = true;
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newInsertData, true);
    }

    /// <summary>
    /// Builds a black-screen record from the option's description; a null option or empty
    /// description adds nothing. The method contains no await, so its task is already complete on
    /// return. The non-save path calls AddPlotData rather than AddAndShowData.
    /// </summary>
    public static async Task AddBlackScreenHistory(GamePlayEvent.TimeLine.ShowBlackScreenOption screenOption, bool isOnlySave = false)
    {
        if (screenOption == null || screenOption.Localization_Des == null || string.IsNullOrEmpty(screenOption.Localization_Des.InputText))
            return;

        TextContentOtherPlotViewData contentRData = new TextContentOtherPlotViewData();
        contentRData.PlotType = ETextPlotType.BlackScreen;
        contentRData.KeyData = screenOption.Localization_Des;
        contentRData.OverrideSpeaker = screenOption.OverrideSpeakRole;
        
        if (isOnlySave)
            AddPlotDataSave(contentRData);
        else
            MonoSingleton<AvgPresenter>.Instance.AddPlotData(contentRData);
    }
    
    /// <summary>
    /// Walks every description group and every info inside it, in order, and adds one StorySwitch
    /// entry for each info with non-empty text. A null group element in MutiDescList throws,
    /// because Infos is read without a check.
    /// </summary>
    public static async Task AddStoryTimePanelOption(GamePlayEvent.TimeLine.ShowStoryTimePanelOption showStory, bool isOnlySave = false)
    {
        if (showStory == null || showStory.MutiDescList == null || showStory.MutiDescList.Count <= 0)
            return;

        for (int i = 0; i < showStory.MutiDescList.Count; i++)
        {
            List<StoryTimeInfoData> descList = showStory.MutiDescList[i].Infos;
            if (descList != null && descList.Count > 0)
            {
                for (int j = 0; j < descList.Count; j++)
                {
                    StoryTimeInfoData descData = descList[j];
                    if (descData != null && descData.Localization_Desc != null &&
                        !string.IsNullOrEmpty(descData.Localization_Desc.InputText))
                    {
                        TextContentOtherPlotViewData contentRData = new TextContentOtherPlotViewData();
                        contentRData.PlotType =  ETextPlotType.StorySwitch;
                        contentRData.KeyData = descData.Localization_Desc;
                        contentRData.OverrideSpeaker = descData.OverrideSpeaker;
                        
                        if (isOnlySave)
                            AddPlotDataSave(contentRData);
                        else
                            MonoSingleton<AvgPresenter>.Instance.AddPlotData(contentRData);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Only nodes that are TextStoryData contribute. Other node types, and null nodes, fail the
    /// as-cast and are skipped.
    /// </summary>
    public static async Task AddStorySwitchOption(List<BaseStoryData> nodes, bool isOnlySave = false)
    {
        if (nodes == null || nodes.Count <= 0)
            return;

        for (int i = 0; i < nodes.Count; i++)
        {
            TextStoryData textStoryData = nodes[i] as TextStoryData;
            if (textStoryData != null)
            {
                List<MOD.SpeakerTextData> descList = textStoryData.Texts;
                if (descList != null && descList.Count > 0)
                {
                    for (int j = 0; j < descList.Count; j++)
                    {
                        MOD.SpeakerTextData descData = descList[j];
                        if (descData != null
                            && descData.Localization_Desc != null && !string.IsNullOrEmpty(descData.Localization_Desc.InputText))
                        {
                            TextContentOtherPlotViewData contentRData = new TextContentOtherPlotViewData();
                            contentRData.PlotType =  ETextPlotType.StorySwitch;
                            contentRData.KeyData = descData.Localization_Desc;
                            contentRData.OverrideSpeaker = descData.OverrideSpeaker;
                            
                            if (isOnlySave)
                                AddPlotDataSave(contentRData);
                            else
                                MonoSingleton<AvgPresenter>.Instance.AddPlotData(contentRData);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Each non-empty description becomes its own MapEvent entry, and all of them share the
    /// content's OverrideSpeaker.
    /// </summary>
    public static async Task AddShowContent(GamePlayEvent.ShowContent content, bool isOnlySave = false)
    {
        if (content == null || content.Localization_ShowDesList == null || content.Localization_ShowDesList.Count <= 0)
            return;

        for (int i = 0; i < content.Localization_ShowDesList.Count; i++)
        {
            LocalizationKeyData keyData = content.Localization_ShowDesList[i];
            if (keyData != null && !string.IsNullOrEmpty(keyData.InputText))
            {
                TextContentOtherPlotViewData contentRData = new TextContentOtherPlotViewData();
                contentRData.PlotType = ETextPlotType.MapEvent;
                contentRData.KeyData = keyData;
                contentRData.OverrideSpeaker = content.OverrideSpeaker;
                
                if (isOnlySave)
                    AddPlotDataSave(contentRData);
                else
                    MonoSingleton<AvgPresenter>.Instance.AddPlotData(contentRData);
            }
        }
    }
    
    /// <summary>
    /// Records an option's description as a title-type entry. IsTitle is not set here, unlike the
    /// other title builders in this class.
    /// </summary>
    public static async Task AddOptionData(GamePlayEvent.OptionData optionData, bool isOnlySave = false)
    {
        if (optionData == null || optionData.Localization_Description == null 
                               || string.IsNullOrEmpty(optionData.Localization_Description.InputText))
            return;
        
        TextParamTitlePlotViewData contentRData = new TextParamTitlePlotViewData();
        contentRData.KeyData = optionData.Localization_Description;
        
        if (isOnlySave)
            AddPlotDataSave(contentRData);
        else
            MonoSingleton<AvgPresenter>.Instance.AddPlotData(contentRData);
    }
    
    /// <summary>
    /// Shows a room move as a title. A positive cost selects the with-cost template and adds it
    /// both as CostCount and as a second parameter. For example, cost 2 gives params [target, "2"],
    /// while cost 0 or below gives just [target]. Null room key objects throw, because InputText is
    /// read without a check.
    /// </summary>
    public static async Task ShowRuleModuleEnterRoomToTextMode(RoleData data, LocalizationKeyData sourceRoomKeyData, LocalizationKeyData targetRoomKeyData, int actionCost)
    {
        if (data == null || string.IsNullOrEmpty(sourceRoomKeyData.InputText) || string.IsNullOrEmpty(targetRoomKeyData.InputText))
            return;

        var newData = new TextParamTitlePlotViewData();
        newData.IsTitle = true;
        
        // Only a strictly positive cost counts. Zero and negative values both use the no-cost
        // template.
        if (actionCost > 0)
        {
            newData.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "规则模组-移动-有消耗"
            };
        }
        else
        {
            newData.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "规则模组-移动-无消耗"
            };
        }
        
        newData.Params = new List<object>();
        newData.Params.Add(targetRoomKeyData);

        if (actionCost > 0)
        {
            newData.CostCount = actionCost;
            newData.Params.Add(actionCost.ToString());
        }

        // Passes false as the second argument, unlike the other show calls here.
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newData, false);
    }
    
    /// <summary>
    /// Shows a rule-module battle result after emptying the scene. An active attack gives a title
    /// naming the target, a 0.2 second pause, then a separate result line. Otherwise a single
    /// combined title carries both name and outcome, followed by the pause. Either RoleData being
    /// null shows nothing.
    /// </summary>
    public static async Task ShowRuleModuleBattleResultToTextMode(RoleData sourceData, RoleData targetData, Game.EFightResult result, bool isActiveAttack)
    {
        if (sourceData == null || targetData == null)
            return;
    
        if (isActiveAttack)
        {
            var newData = new TextParamTitlePlotViewData();
            newData.IsTitle = true;
            newData.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "规则模组-战斗结果-标题"
            };
            
            newData.Params = new List<object>();
            newData.Params.Add(targetData.NameKeyData);

            var resultData = new TextParamPlotViewData();
            resultData.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "规则模组-战斗结果"
            };
            
            resultData.Params = new List<object>();
            // Only HeroWin and EnemeyWin add an outcome parameter; any other result leaves the
            // list without one.
            if (result == Game.EFightResult.HeroWin)
            {
                resultData.Params.Add("胜利");
            }
            else if (result == Game.EFightResult.EnemeyWin)
            {
                resultData.Params.Add("失败");
            }


            await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowEmptyScene();

            await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newData, true);

            await new UnityEngine.WaitForSeconds(0.2f);

            await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(resultData, true);
        }
        else
        {
            var newData = new TextParamTitlePlotViewData();
            newData.IsTitle = true;
            newData.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "规则模组-战斗结果-全"
            };
            
            newData.Params = new List<object>();
            newData.Params.Add(targetData.NameKeyData);
            if (result == Game.EFightResult.HeroWin)
            {
                newData.Params.Add("胜利");
            }
            else if (result == Game.EFightResult.EnemeyWin)
            {
                newData.Params.Add("失败");
            }
            
            await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowEmptyScene();
            
            await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newData, true);

            await new UnityEngine.WaitForSeconds(0.2f);
        }
    }
    
    /// <summary>
    /// Rebuilds a text entry as a title with the same key and a new list holding the same
    /// parameters. Params stays unset when the source has none.
    /// </summary>
    public static async Task ShowTitleToTextMode(TextParamPlotViewData data, MOD.ActionCostLimitData ActionCostLimit)
    {
        if (data == null)
            return;

        var newData = new TextParamTitlePlotViewData();
        newData.IsTitle = true;
        newData.KeyData = data.KeyData;
        
        if (data.Params != null && data.Params.Count > 0)
        {
            newData.Params = new List<object>();
            newData.Params.AddRange(data.Params);
        }

        // CostCount is set only when a limit is supplied, a map content exists and that map allows
        // the rule-module action cost for it.
        if (ActionCostLimit != null && BattleHelper.MapContent != null && BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(ActionCostLimit))
        {
            newData.CostCount = ActionCostLimit.ActionCost;
        }
        
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newData, true);
    }
    
    /// <summary>
    /// Shows a single effect line from a localization key. Supplied arguments replace whatever
    /// Params already holds, and an empty key shows nothing.
    /// </summary>
    public static async Task ShowRuleModuleOtherEffectToTextMode(string effectLocKey, List<string> args = null)
    {
        if (string.IsNullOrEmpty(effectLocKey))
            return;
        
        var newData = new TextParamPlotViewData();
        newData.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = effectLocKey
        };
        
        if (args != null && args.Count > 0)
        {
            //参数数量要和配置对应
            newData.Params.Clear();
            newData.Params.AddRange(args);
        }
        
        await MonoSingleton<AvgPresenter>.Instance.AddAndShowData(newData, true);
    }

    /// <summary>
    /// Returns the display key for a check by priority: skill, then attribute, then extra
    /// attribute. For example, with the skill None and both other values set, the attribute key
    /// wins. All three None gives a new empty LocalizationKeyData.
    /// </summary>
    public static LocalizationKeyData GetCheckModeKey(GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None, EHeroAttribute attrType = EHeroAttribute.None
        , ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
    {
        if (skillType != GamePlayEvent.EExploreSkill.None)
        {
            return BattleHelper.GetLocalizationKeyData(skillType);
        }
            
        if (attrType != EHeroAttribute.None)
        {
            return BattleHelper.GetLocalizationKeyData(attrType);
        }

        if (extraType != ERoleExtraAttribute.None)
        {
            return BattleHelper.GetLocalizationKeyData(extraType);
        }
            
        return new LocalizationKeyData();
    }

    /// <summary>
    /// Builds "final,coloured rest" by dropping the first roll equal to the result and joining the
    /// others. For example, rolls [45,12,45] with result 12 and no reward give
    /// "12,&lt;color=red&gt;45,45&lt;/color&gt;". A result missing from the list keeps every roll;
    /// a list holding only the result gives "12". A null list throws.
    /// </summary>
    public static string GetRollHistoryLog(List<int> rollValueList, bool isReward, int resultValue)
    {
        //出来Roll的历史值，并且添加颜色显示
        string colorFormat = GetColorFormatStr(isReward);
        string rollHistory = string.Empty;
        // Only the first matching roll is dropped, so a duplicate of the result value still
        // appears in the history.
        bool hasGetSameValue = false;
        for (int r = 0; r < rollValueList.Count; r++)
        {
            if (rollValueList[r] == resultValue && !hasGetSameValue)
            {
                hasGetSameValue = true;
                continue;
            }
            rollHistory += rollValueList[r];
            rollHistory += ",";
        }

        string logValue = string.Empty;
        if (rollHistory.Length > 0)
        {
            // Drops the trailing comma left by the loop; the Length check above keeps this from
            // running on an empty string.
            rollHistory = rollHistory.Substring(0, rollHistory.Length - 1);
            logValue = resultValue.ToString() + "," + string.Format(colorFormat, rollHistory);
        }
        else
        {
            logValue = resultValue.ToString();
        }

        return logValue;
    }
    
    /// <summary>
    /// 潜拷贝一份贴图数据，防止被修改
    /// </summary>
    /// <param name="textureResource"></param>
    /// <returns></returns>
    public static TextureResourceReference CopyAndNewTextureData(TextureResourceReference textureResource)
    {
        // Only Key and ReferenceType are carried over; a null argument throws.
        return new TextureResourceReference()
        {
            Key = textureResource.Key,
            ReferenceType = textureResource.ReferenceType,
        };
    }


    /// <summary>
    /// Returns a string.Format pattern with one {0} slot, wrapped in a blue tag for reward dice and
    /// a red tag otherwise.
    /// </summary>
    public static string GetColorFormatStr(bool isReward)
    {
        string colorFormat = string.Empty;
        if (isReward)
        {
            colorFormat = "<color=blue>{0}</color>";
        }
        else
        {
            colorFormat = "<color=red>{0}</color>";
        }

        return colorFormat;
    }

    /// <summary>
    /// 换行文案更改
    /// </summary>
    /// <param name="contentStr"></param>
    /// <returns></returns>
    public static List<string> GetNarratorGroupStr(string contentStr)
    {
        if (string.IsNullOrEmpty(contentStr))
            return new List<string>();
        
        List<string> resultStr = new List<string>();
        string[] tmpStrs = contentStr.Split('\n');
        string tmpStr = string.Empty;
        int changeLine = 0;
        for (int d = 0; d < tmpStrs.Length; d++)
        {
            tmpStr += tmpStrs[d];
            if (d != tmpStrs.Length - 1)
            {
                tmpStr += "\n";
            }
            changeLine++;
            // The last-line test makes sure a short final chunk is still emitted.
            if (changeLine == AvgPresenter.NarrShowLineNum || d == tmpStrs.Length - 1)
            {
                resultStr.Add(tmpStr);
                tmpStr = string.Empty;
                changeLine = 0;
            }
        }

        return resultStr;
    }

    /// <summary>
    /// 文本分组
    /// </summary>
    /// <param name="desStr"></param>
    /// <returns></returns>
    public static List<string> GetDialogGroupStr(string desStr)
    {
        List<string> resultGroup = new List<string>();
        
        string[] recordStrs = desStr.Split("\r\n");
        if (recordStrs.Length <= 1)
        {
            string[] normalStrs = desStr.Split('\n');
            resultGroup.Clear();
            for (int n = 0; n < normalStrs.Length; n++)
            {
                string normalStr = normalStrs[n];
                if (!string.IsNullOrEmpty(normalStr))
                    resultGroup.Add(normalStr);
            }
        }
        else
        {
            resultGroup.Clear();
            for (int r = 0; r < recordStrs.Length; r++)
            {
                var lines = recordStrs[r].Split('\n');
                foreach (var line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        resultGroup.Add(line);
                    }
                }
            }
        }

        return resultGroup;
    }

    /// <summary>
    /// Removes every span from a '&lt;' to the nearest following '&gt;'. For example,
    /// "&lt;color=red&gt;5&lt;/color&gt;" becomes "5", and non-tag text inside angle brackets is
    /// removed as well.
    /// </summary>
    public static string GetNotRichText(string content)
    {
        if (string.IsNullOrEmpty(content))
            return "";

        Regex regex = new Regex(@"<.*?>",RegexOptions.Compiled);
        return regex.Replace(content, string.Empty);
    }
    
    /// <summary>
    /// True only when the change list holds an entry for the CurrentHp extra attribute and none of
    /// the blocking states apply. The blocking states are battle, any of the listed panels open,
    /// text mode off, or a room break.
    /// </summary>
    public static bool CheckAvgShowChangeInfo(List<MOD.ChangeAttrData> changes)
    {
        if (changes == null || changes.Count <= 0)
            return false;

        // These panels are read through Instance directly, without the HasInstance checks used by
        // IsAvgMode.
        if (BattleHelper.IsInBattle || PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen
                                    || PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen
                                    || PrefabSingleton<UIMapEventPanel>.Instance.IsOpen
                                    || PrefabSingleton<UIStorySwitchPanel>.Instance.IsOpen || PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
        {
            return false;
        }
        
        if (!IsAvgMode || IsAvgRoomBreak)
            return false;
        
        // Returns on the first CurrentHp entry; changes to other attributes alone never make this
        // true.
        for (int i = 0; i < changes.Count; i++)
        {
            MOD.ChangeAttrData attrData = changes[i];
            if (attrData.RoleExAttr != null)
            {
                MOD.RoleParamVariableData<ERoleExtraAttribute> reAttr = attrData.RoleExAttr;
                if (reAttr != null && reAttr.Type != ERoleExtraAttribute.None)
                {
                        if (reAttr.Type == ERoleExtraAttribute.CurrentHp)
                    {
                        return true;
                    }
                }
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Uses the same blocking states as CheckAvgShowChangeInfo, checking text mode and room break
    /// before battle and panels.
    /// </summary>
    public static bool CheckAvgShowBuffLog()
    {
        if (!IsAvgMode || IsAvgRoomBreak)
            return false;
        
        if (BattleHelper.IsInBattle || PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen
                                    || PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen
                                    || PrefabSingleton<UIMapEventPanel>.Instance.IsOpen
                                    || PrefabSingleton<UIStorySwitchPanel>.Instance.IsOpen 
                                    || PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
            return false;
        
        return true;
    }

    /// <summary>
    /// Setting true only starts buffering. Setting false ends it: a pending clear request discards
    /// the buffer, then any remaining records go to AddPlotDataSave in order and the buffer is
    /// emptied.
    /// </summary>
    public static bool EnterWaitList
    {
        get
        {
            return _enterWaitList;
        }
        set
        {
            //当退出生成数据时，需要将之前存储的信息]
            //先要将清除数据的操作执行完毕
            _enterWaitList = value;
            
            if (!_enterWaitList)
            {
                if (IsClearWaitList)
                {
                    IsClearWaitList = false;
                    TmpPlotList.Clear();
                }

                // The field is already false here, so AddPlotDataSave writes straight to the
                // record instead of re-adding to TmpPlotList while this loop runs over it.
                for (int i = 0; i < TmpPlotList.Count; i++)
                {
                    AddPlotDataSave(TmpPlotList[i]);
                }
                TmpPlotList.Clear();
            }
        }
    }

    /// <summary>
    /// Saves a title copy only when text mode is off; null data is ignored. The copy shares the
    /// source's Params list, so later edits to that list show up in the saved record.
    /// </summary>
    public static void AddTitlePlotSave(TextParamPlotViewData titleData)
    {
        //不在对话状态也不保存
        if (titleData == null || IsAvgMode)
            return;
        
        AddPlotDataSave(new TextParamTitlePlotViewData()
        {
            IsTitle = true,
            ContentKey = titleData.ContentKey,
            KeyData = titleData.KeyData,
            ContentParamKeys = titleData.ContentParamKeys,
            Params = titleData.Params,
        });
    }
    
    /// <summary>
    /// Saves a parameter text entry only when text mode is off. Its parameters are copied into a
    /// new list in argument order; no arguments gives an empty list.
    /// </summary>
    public static void AddTextParamPlotSave(string desKey, params LocalizationKeyData[] paramsDatas)
    {
        //不在对话状态也不保存
        if (string.IsNullOrEmpty(desKey) || paramsDatas == null || IsAvgMode)
            return;
        
        TextParamPlotViewData newData = new TextParamPlotViewData();
        newData.ContentKey = desKey;
        newData.Params = new List<object>();
        for (int i = 0; i < paramsDatas.Length; i++)
        {
            newData.Params.Add(paramsDatas[i]);
        }
        
        AddPlotDataSave(newData);
    }
    
    /// <summary>
    /// Every save path in this class ends here. Records are dropped without a game instance,
    /// buffered while EnterWaitList is true, and otherwise appended to TextRecordDatas when that
    /// list exists.
    /// </summary>
    public static void AddPlotDataSave(BasePlotViewData showData)
    {
        // This check runs before the buffering check, so records made with no game instance are
        // lost rather than held for later, including ones flushed from TmpPlotList.
        if (!Singleton<GameWorld>.HasInstance || Singleton<GameWorld>.Instance.GameInstance == null)
        {
            return;
        }
        
        if (EnterWaitList)
        {
            TmpPlotList.Add(showData);
            return;
        }

        var data = Singleton<GameWorld>.Instance.GameInstance.Data;
        if (data != null && data.TextRecordDatas != null)
        {
            data.TextRecordDatas.Add(showData);
        }
    }
}
