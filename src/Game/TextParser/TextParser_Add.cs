/*
 * Turns one parsed script command, given as its raw command text plus an already split parameter
 * list, into a configured gameplay option object, with one converter class per command kind
 * labelled for the editor. Each converter overrides TryConversion from BaseCommandConversion. Most
 * return null when fewer parameters arrive than they read; otherwise they build a new option, fill
 * role or node targets through TextParserHelper.Assignment, and resolve names to ids through
 * TextParserHelper.GetIds against MODHelper's editor lists. Optional switches come from keyword
 * checks on the command text after the positional parameters are applied. The converters keep no
 * fields, so every call stands alone and returns its own option.
 */
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using GamePlayEvent;
using GamePlayEvent.Drop;
using GamePlayEvent.Event;
using GamePlayEvent.Hero;
using GamePlayEvent.NPC;
using GamePlayEvent.Record;
using GamePlayEvent.TimeLine;
using GamePlayEvent.Transfer;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.TextParser
{
    [LabelText("角色获得道具")]
    public class RoleGetItemCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Needs the role in parameters[0] and the item list in parameters[1]; with fewer, null
            // signals that this command could not be converted.
            if (parameters.Count < 2)
                return null;

            AddItemOption addItemOption = new AddItemOption();
            TextParserHelper.Assignment(addItemOption.Target_Role, parameters[0]);
            // All ids GetIds resolves from the item text are appended, so one command can grant
            // several items.
            addItemOption.Ids.AddRange(TextParserHelper.GetIds(parameters[1], MODHelper.EditorConfigItemList));


            return addItemOption;
        }
    }

    [LabelText("角色移除道具")]
    public class RoleRemoveItemCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            DeleteItemOption deleteItemOption = new DeleteItemOption();
            TextParserHelper.Assignment(deleteItemOption.Target_Role, parameters[0]);
            deleteItemOption.IdList.AddRange(TextParserHelper.GetIds(parameters[1], MODHelper.EditorConfigItemList));

            // The keyword is searched in the whole command text, not only in the parameters, and
            // switches the option to clearing the id instead of removing one copy.
            if (TextParserHelper.CheckKeyword(command, "同名根除"))
            {
                deleteItemOption.IsClearId = true;
            }

            return deleteItemOption;
        }
    }

    [LabelText("角色获得特质")]
    public class RoleGetTraitCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Only parameters[0] is read; the target role is left at the option's default because
            // no Assignment call is made here.
            if (parameters.Count < 1)
                return null;

            AddTraitOption addTraitOption = new AddTraitOption();

            List<int> ids = TextParserHelper.GetIds(parameters[0], MODHelper.EditorTraitIdList);
            // Only the first resolved id is kept even if the text names several traits. On no
            // match the error is logged but the option is still returned with Id at its default,
            // so the caller does not get null for an unknown trait.
            if (ids.Count > 0)
                addTraitOption.Id = ids.First();
            else
                Debug.LogError("特质获得解析失败:" + parameters[0]);

            return addTraitOption;
        }
    }

    [LabelText("角色看向目标")]
    public class RoleLookAtTargetCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            LookToTargetOption lookToTargetOption = new LookToTargetOption();
            TextParserHelper.Assignment(lookToTargetOption.Role, parameters[0]);
            TextParserHelper.Assignment(lookToTargetOption.Target, parameters[1]);

            // Plain substring checks on the raw command, so either the Chinese keyword or the
            // English phrase anywhere in the text turns on mutual looking.
            if (command.Contains("对视") || command.Contains("Looking each other"))
                lookToTargetOption.LookingEachOther = true;

            return lookToTargetOption;
        }
    }


    [LabelText("角色使用表演节点")]
    public class RoleUsePerformanceCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            RoleUsePerformanceStatus usePerformanceStatus = new RoleUsePerformanceStatus();

            TextParserHelper.Assignment(usePerformanceStatus.Target_Role, parameters[0]);
            // parameters[1] is stored verbatim as the performance key, with no lookup or
            // validation here.
            usePerformanceStatus.StatusKey = parameters[1];

            // Splits on the ASCII comma first and only retries with the full-width comma when that
            // gave one piece or fewer, so a command written with both kinds is split on ASCII
            // commas only.
            var list = TextParserHelper.GetCommandSplits(command, ',');
            if (list.Count <= 1)
                list = TextParserHelper.GetCommandSplits(command, '，');

            if (list.Count > 1)
            {
                // Starts at index 1 so the first segment, which holds the command name and
                // positional parameters, is never scanned for keywords.
                for (int i = 1; i < list.Count; i++)
                {
                    var paramString = list[i];

                    if(TextParserHelper.CheckKeyword(paramString,"奔跑"))
                    {
                        usePerformanceStatus.IsMove = true;
                        usePerformanceStatus.MoveType = ERoleMoveType.Run;
                    }

                    // Checked after the run keyword, so a segment containing both ends with Walk;
                    // across segments the last matching segment wins.
                    if (TextParserHelper.CheckKeyword(paramString, "移动"))
                    {
                        usePerformanceStatus.IsMove = true;
                        usePerformanceStatus.MoveType = ERoleMoveType.Walk;
                    }

                    if (TextParserHelper.CheckKeyword(paramString, "关闭模型"))
                    {
                        usePerformanceStatus.HideModel = ERecord.Active;
                    }

                    if (TextParserHelper.CheckKeyword(paramString, "不阻塞"))
                    {
                        usePerformanceStatus.IsUnBlock = true;
                    }
                }
            }


            return usePerformanceStatus;
        }
    }

    [LabelText("关闭节点")]
    public class UnActiveNodeCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Only the node target is needed; UnActiveNode and ActiveNode differ solely in the
            // IsActive value they set.
            if (parameters.Count < 1)
                return null;

            ActiveNodeOption activeNodeOption = new ActiveNodeOption();
            TextParserHelper.Assignment(activeNodeOption.Target_Node, parameters[0]);
            activeNodeOption.IsActive = false;

            return activeNodeOption;
        }
    }

    [LabelText("开启节点")]
    public class ActiveNodeCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            ActiveNodeOption activeNodeOption = new ActiveNodeOption();
            TextParserHelper.Assignment(activeNodeOption.Target_Node, parameters[0]);
            activeNodeOption.IsActive = true;

            return activeNodeOption;
        }
    }

    [LabelText("关闭镜头震动")]
    public class UnActiveCameraShakeCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Takes no parameters, so this never returns null; the parameter list is ignored.
            return new CameraShakeOption()
            {
                IsActive = false
            };
        }
    }

    [LabelText("开启镜头震动")]
    public class ActiveCameraShakeCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Like the command above, parameters are ignored and only IsActive differs.
            return new CameraShakeOption()
            {
                IsActive = true
            };
        }
    }

    [LabelText("角色设置到目标位置")]
    public class RoleSetTargetCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Needs the moving role, the reference role and an offset text that ToVector2 turns
            // into the offset from the reference role.
            if (parameters.Count < 3)
                return null;

            RoleSetRoleNearbyPos setTargetOption = new RoleSetRoleNearbyPos();
            TextParserHelper.Assignment(setTargetOption.Target_SelfRole, parameters[0]);
            TextParserHelper.Assignment(setTargetOption.Target_TarRole, parameters[1]);
            setTargetOption.Offest = TextParserHelper.ToVector2(parameters[2]);

            // checkStr becomes every comma segment after the first, joined with no separator, so
            // keywords are only looked for after the first comma. For "cmd,不看向目标,左侧" it is
            // "不看向目标左侧"; with no comma at all it is empty and no keyword below can match.
            var splits = command.Split(',');
            var checkStr = command;
            if (splits.Length > 0)
            {
                checkStr = "";
                splits.Skip(1).ToList().ForEach(o =>
                {
                    checkStr += o;
                });
            }

            // The default faces the reference role: an offset with x > 0 places the role on its
            // right, so it faces Left. The keyword inverts this to face away. Example: offset (2,
            // 0) gives Left, or Right with the keyword; x equal to 0 falls to the else branch.
            if (TextParserHelper.CheckKeyword(checkStr, "不看向目标"))
            {

                if (setTargetOption.Offest.x > 0)
                {
                    setTargetOption.Dir = ERoleDir.Right;
                }
                else
                {
                    setTargetOption.Dir = ERoleDir.Left;
                }
            }
            else
            {
                if (setTargetOption.Offest.x > 0)
                {
                    setTargetOption.Dir = ERoleDir.Left;
                }
                else
                {
                    setTargetOption.Dir = ERoleDir.Right;
                }
            }

            // Explicit side keywords override the computed direction; the right-side keyword is
            // checked last, so it wins if both appear.
            if (TextParserHelper.CheckKeyword(checkStr, "左侧"))
                setTargetOption.Dir = ERoleDir.Left;
            if (TextParserHelper.CheckKeyword(checkStr, "右侧"))
                setTargetOption.Dir = ERoleDir.Right;

            return setTargetOption;
        }
    }

    [LabelText("San值检定")]
    public class SanCheckCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            // Both values are passed on as raw strings without parsing, and the check is always
            // limited to the hero.
            return new SanCheckOption()
            {
                SuccessValue = parameters[0],
                FailValue = parameters[1],
                IsOnlyHero = true
            };
        }
    }

    [LabelText("显示角色名字")]
    public class VisibleNpcNameCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            VisibleNpcNameOption visibleNpcNameOption = new VisibleNpcNameOption();
            // Shares VisibleNpcNameOption with the hide command below; only IsVisible differs.
            TextParserHelper.Assignment(visibleNpcNameOption.Target_Role, parameters[0]);
            visibleNpcNameOption.IsVisible = true;

            return visibleNpcNameOption;
        }
    }

    [LabelText("隐藏角色名字")]
    public partial class HideNpcNameCommandConversion : BaseCommandConversion
    {
        /// <summary>
        /// Mirror of the show-name converter with IsVisible false.
        /// </summary>
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            VisibleNpcNameOption visibleNpcNameOption = new VisibleNpcNameOption();
            TextParserHelper.Assignment(visibleNpcNameOption.Target_Role, parameters[0]);
            visibleNpcNameOption.IsVisible = false;

            return visibleNpcNameOption;
        }
    }

    [LabelText("攻击角色")]
    public class AttackCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Requires attacker, target and a sound key; the sound key is always registered as a
            // Sound reference type.
            if (parameters.Count < 3)
                return null;

            RoleAttackAnimtorOption roleAttackAnimtorOption = new RoleAttackAnimtorOption();
            TextParserHelper.Assignment(roleAttackAnimtorOption.Self_Role, parameters[0]);
            TextParserHelper.Assignment(roleAttackAnimtorOption.Target_Role, parameters[1]);
            roleAttackAnimtorOption.AttackSound.AudioReference.Key = parameters[2];
            roleAttackAnimtorOption.AttackSound.AudioReference.ReferenceType = EAudioReferenceType.Sound;

            return roleAttackAnimtorOption;
        }
    }

    [LabelText("设置特效")]
    public class PlayFxCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            ShowFXToNodeOption showFxOption = new ShowFXToNodeOption();
            // Effects default to not blocking; only an explicit blocking keyword further down
            // makes them block.
            showFxOption.IsUnBlock = true;

            // If parameters[0] is a known performance status name in the editor module info, it is
            // used as a performance node key and the role target stays unset; otherwise it is
            // treated as a role target.
            if (CreatorHelper.ModuleEditorInfo.PerformaceStatusList.Contains(parameters[0]))
            {
                showFxOption.PerformanceNodeKey = parameters[0];

            }
            else
                TextParserHelper.Assignment(showFxOption.Target_Role, parameters[0]);

            showFxOption.FxReference.Key = parameters[1];

            // GetParams yields typed extra parameters from the comma-split command; each
            // recognised type sets one field and unknown types are ignored.
            foreach (var param in TextParserHelper.GetParams(command, ','))
            {
                switch (param.Type)
                {
                    case TextParserConfig.ParamCommandBindData.EType.HangingPoint:
                    {
                        showFxOption.Type = TextParserHelper.ToRolePoint(param.ParamContent);
                    }
                        break;
                    case TextParserConfig.ParamCommandBindData.EType.Duration:
                    {
                        float time;
                        // A duration that fails to parse or parses as 0 leaves Duartion at its
                        // default instead of overwriting it.
                        if (float.TryParse(param.ParamContent, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out time) && time != 0)
                            showFxOption.Duartion = time;
                    }
                        break;
                    case TextParserConfig.ParamCommandBindData.EType.RoleAnim:
                    {
                        showFxOption.SpriteAnim = param.ParamContent;
                    }
                        break;
                    default:
                        break;
                }
            }

            // The negated keyword is removed before searching so that "不阻塞", which contains "阻塞",
            // does not itself turn blocking on.
            if (TextParserHelper.CheckKeyword(command.Replace("不阻塞", ""), "阻塞"))
            {
                showFxOption.IsUnBlock = false;
            }

            if (TextParserHelper.CheckKeyword(command, "不恢复默认动作"))
            {
                showFxOption.IsNoBackDefaultAnim = true;
            }

            return showFxOption;
        }
    }

    [LabelText("删除特效")]
    public class DeleteFxCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;


            DeletFXOption deletFxOption = new DeletFXOption();
            TextParserHelper.Assignment(deletFxOption.Target_Role, parameters[0]);

            deletFxOption.FxReference.Key = parameters[1];

            // Keyword anywhere in the command makes the deletion clear every matching effect;
            // otherwise IsClear stays at its default.
            if (TextParserHelper.CheckKeyword(command, "清除所有"))
                deletFxOption.IsClear = true;

            return deletFxOption;
        }
    }

    [LabelText("加入队伍")]
    public class AddTeamCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            TeamOption teamOption = new TeamOption();
            // Each '|'-separated name becomes an NPC key in order; String.Split keeps empty
            // pieces, so "a||b" adds "a", "" and "b".
            var temp = parameters[0].Split('|').ToList();
            for (int i = 0; i < temp.Count; i++)
            {
                teamOption.NpcKeys.Add(temp[i]);
            }
            teamOption.IsAdd = true;

            return teamOption;
        }
    }

    [LabelText("离开队伍")]
    public partial class LeaveTeamCommandConversion : BaseCommandConversion
    {
        /// <summary>
        /// Same parsing as the join-team converter, differing only in IsAdd being false.
        /// </summary>
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            TeamOption teamOption = new TeamOption();
            var temp = parameters[0].Split('|').ToList();
            for (int i = 0; i < temp.Count; i++)
            {
                teamOption.NpcKeys.Add(temp[i]);
            }
            teamOption.IsAdd = false;

            return teamOption;
        }
    }

    [LabelText("延迟")]
    public class DelayCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            DelayOption delayOption = new DelayOption();

            float time;
            // Parsed with the invariant culture so "1.5" reads the same on every machine; on
            // failure Duration keeps its default and no error is logged.
            if (float.TryParse(parameters[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out time))
            {
                delayOption.Duration = time;
            }

            return delayOption;
        }
    }

    [LabelText("改变任务链")]
    public class ChangeTaskCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            // A single Change entry moves chain parameters[0] to node parameters[1].
            return new SaveTaskChainOption()
            {
                taskList = new List<SaveTaskChainOption.TaskData>()
                {
                    new SaveTaskChainOption.TaskData() {TaskDataType = SaveTaskChainOption.TaskData.ETaskDataType.Change, ChainKey = parameters[0], NodeKey = parameters[1]},
                }
            };
        }
    }

    [LabelText("完成任务链")]
    public class CompleteTaskCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            // Emits Change then Complete for the same chain and node, so the chain is first moved
            // to the node and then completed there; the list order carries that sequence.
            return new SaveTaskChainOption()
            {
                taskList = new List<SaveTaskChainOption.TaskData>()
                {
                    new SaveTaskChainOption.TaskData() {TaskDataType = SaveTaskChainOption.TaskData.ETaskDataType.Change, ChainKey = parameters[0], NodeKey = parameters[1]},
                    new SaveTaskChainOption.TaskData() {TaskDataType = SaveTaskChainOption.TaskData.ETaskDataType.Complete, ChainKey = parameters[0], NodeKey = parameters[1]},
                }
            };
        }
    }

    [LabelText("创建任务链")]
    public class CreateTaskCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            // A single New entry creates chain parameters[0] starting at node parameters[1].
            return new SaveTaskChainOption()
            {
                taskList = new List<SaveTaskChainOption.TaskData>()
                {
                    new SaveTaskChainOption.TaskData() {TaskDataType = SaveTaskChainOption.TaskData.ETaskDataType.New, ChainKey = parameters[0], NodeKey = parameters[1]}
                }
            };
        }
    }

    [LabelText("关闭任务链")]
    public class CloseTaskCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            // Closing only needs the chain key; NodeKey is left unset.
            return new SaveTaskChainOption()
            {
                taskList = new List<SaveTaskChainOption.TaskData>()
                {
                    new SaveTaskChainOption.TaskData() {TaskDataType = SaveTaskChainOption.TaskData.ETaskDataType.Close, ChainKey = parameters[0]}
                }
            };
        }
    }

    [LabelText("刷新寻路")]
    public partial class FreshPathCommandConversion : BaseCommandConversion
    {
        /// <summary>
        /// Takes no parameters and always returns a new path-refresh option.
        /// </summary>
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            return new ChangeRoomPath();
        }
    }

    [LabelText("触发节点标签")]
    public class ActiveTagRunCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            ActiveTagRunOption activeTagRunOption = new ActiveTagRunOption();
            TextParserHelper.Assignment(activeTagRunOption.Target_Role, parameters[0]);
            activeTagRunOption.Key = parameters[1];

            // Without the keyword the tag run keeps its default thread behaviour.
            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                activeTagRunOption.IsUnblockThread = true;
            }

            return activeTagRunOption;
        }
    }

    [LabelText("设置节点透明度")]
    public class SetAlphaRunCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3)
                return null;

            PlayAlpha activeTagRunOption = new PlayAlpha();
            TextParserHelper.Assignment(activeTagRunOption.Target, parameters[0]);
            // float.Parse throws a FormatException on malformed text instead of returning null, so
            // a bad alpha or duration aborts the conversion with an exception.
            activeTagRunOption.Alpha = float.Parse(parameters[1], CultureInfo.InvariantCulture);
            activeTagRunOption.Duartion = float.Parse(parameters[2], CultureInfo.InvariantCulture);

            return activeTagRunOption;
        }
    }

    [LabelText("设置房间相机距离")]
    public class CameraSizeCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3)
                return null;

            CameraSizeOption cameraSizeOption = new CameraSizeOption();
            cameraSizeOption.RoomName = parameters[0];

            float size = 0;
            // A size that fails to parse is logged and leaves Size at its default.
            if (float.TryParse(parameters[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out size))
            {
                cameraSizeOption.Size = size;
            }
            else
            {
                Debug.LogError("解析相机距离失败:" + parameters[1]);
            }

            float duration = 0;
            // A duration that fails to parse falls back to 1 and is logged, unlike the size above,
            // which keeps its default.
            if (float.TryParse(parameters[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out duration))
            {
                cameraSizeOption.Duartion = duration;
            }
            else
            {
                cameraSizeOption.Duartion = 1;

                Debug.LogError("解析相机过渡失败:" + parameters[2]);
            }

            return cameraSizeOption;
        }
    }

    [LabelText("设置屏幕后处理效果")]
    public class SetVolumeEffectCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            SetVolumeEffectOption setVolumeEffectOption = new SetVolumeEffectOption();

            // Effect names are '|'-separated; each piece matches at most one effect because of the
            // else-if chain, checked in the order written.
            var eArray = parameters[0].Split('|');
            foreach (var item in eArray)
            {
                if (TextParserHelper.CheckKeyword(item, "Dark"))
                {
                    // The first matched effect is assigned and later ones are OR-ed in, so
                    // "Dark|涟漪" yields Dark combined with Ripples as flags. Pieces matching no
                    // keyword are skipped silently.
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.Dark;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.Dark;
                    }
                }
                else if (TextParserHelper.CheckKeyword(item, "分色"))
                {
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.ColorSplit;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.ColorSplit;
                    }
                }
                else if (TextParserHelper.CheckKeyword(item, "色调分离"))
                {
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.Posterize;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.Posterize;
                    }
                }
                else if (TextParserHelper.CheckKeyword(item, "涟漪"))
                {
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.Ripples;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.Ripples;
                    }
                }
                else if (TextParserHelper.CheckKeyword(item, "速度线"))
                {
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.SpeedLine;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.SpeedLine;
                    }
                }
                else if (TextParserHelper.CheckKeyword(item, "双视"))
                {
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.DoubleVision;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.DoubleVision;
                    }
                }
                else if (TextParserHelper.CheckKeyword(item, "色相转换"))
                {
                    if (setVolumeEffectOption.Type == EVolumeEffectType.None)
                    {
                        setVolumeEffectOption.Type = EVolumeEffectType.HueShift3D;
                    }
                    else
                    {
                        setVolumeEffectOption.Type |= EVolumeEffectType.HueShift3D;
                    }
                }
            }




            float duration = 0;
            // A transition time that fails to parse falls back to 1 and is logged.
            if (float.TryParse(parameters[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out duration))
            {
                setVolumeEffectOption.Duration = duration;
            }
            else
            {
                setVolumeEffectOption.Duration = 1;

                Debug.LogError("解析后处理过渡失败:" + parameters[1]);
            }

            return setVolumeEffectOption;
        }
    }

    [LabelText("进入房间剧情分支")]
    public partial class EnterRoomPlotIndexCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Needs room key, branch index, target node and key; int.Parse uses the current
            // culture and throws on non-numeric branch text.
            if (parameters.Count < 4)
                return null;

            SwitchRoomPlotIndexOption switchRoomPlotIndexOption = new SwitchRoomPlotIndexOption();
            switchRoomPlotIndexOption.RoomKey = parameters[0];
            switchRoomPlotIndexOption.PlotBranchIndex = int.Parse(parameters[1]);

            TextParserHelper.Assignment(switchRoomPlotIndexOption.Target_Node, parameters[2]);
            switchRoomPlotIndexOption.Key = parameters[3];

            // Searched in the whole command text; without the keyword CloseCommon keeps its
            // default.
            if (TextParserHelper.CheckKeyword(command, "关闭通用分支"))
            {
                switchRoomPlotIndexOption.CloseCommon = true;
            }

            return switchRoomPlotIndexOption;
        }
    }

    [LabelText("角色生命状态")]
    public class SetRoleLifeStateCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            SetRoleLifeStateDeath setRoleLifeStateDeath = new SetRoleLifeStateDeath();
            TextParserHelper.Assignment(setRoleLifeStateDeath.Target_Role, parameters[0]);

            // The state word is matched in the fixed order healthy, severe wound, down; a text
            // matching none leaves ELifeState at its default.
            if (TextParserHelper.CheckKeyword(parameters[1], "健康"))
            {
                setRoleLifeStateDeath.ELifeState = ELifeState.Healthy;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "重伤"))
            {
                setRoleLifeStateDeath.ELifeState = ELifeState.SevereWound;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "倒下"))
            {
                setRoleLifeStateDeath.ELifeState = ELifeState.Death;
            }

            // Searched in the whole command, so the keyword may sit outside the positional
            // parameters.
            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                setRoleLifeStateDeath.IsUnBlock = true;
            }

            return setRoleLifeStateDeath;
        }
    }

    [LabelText("提示面板")]
    public class ShowHintPanelCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
                return null;

            ShowHintPanelOption showHintPanelOption = new ShowHintPanelOption();
            // parameters[0] goes into the localisation input text as written, with no lookup here.
            showHintPanelOption.LocalizationKey_Des.InputText = parameters[0];

            // Without the keyword IsNeedClick keeps its default.
            if (TextParserHelper.CheckKeyword(command, "点击关闭"))
            {
                showHintPanelOption.IsNeedClick = true;
            }

            return showHintPanelOption;
        }
    }


    [LabelText("改变行动力")]
    public class ChangeActionPowerCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            SetNodeMapPowerOption setNodeMapPowerOption = new SetNodeMapPowerOption();
            TextParserHelper.Assignment(setNodeMapPowerOption.Target_Node, parameters[0]);
            // int.Parse throws on non-numeric consume text rather than returning null.
            setNodeMapPowerOption.Consume = int.Parse(parameters[1]);

            // Switches from the default consumption behaviour to consuming on every visit.
            if (TextParserHelper.CheckKeyword(command, "重复消耗"))
            {
                setNodeMapPowerOption.IsRepeatConsume = true;
            }

            return setNodeMapPowerOption;
        }
    }

    [LabelText("地图自动移动开关")]
    public partial class MapTransferOpenCommandConversion : BaseCommandConversion
    {
        /// <summary>
        /// The room key is taken verbatim; a switch text containing neither the open nor the close
        /// keyword leaves Active at its default.
        /// </summary>
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
                return null;

            SetTransferMapEntranceOption setTransferMapEntranceOption = new SetTransferMapEntranceOption();
            setTransferMapEntranceOption.RoomKey = parameters[0];

            if (TextParserHelper.CheckKeyword(parameters[1], "开启"))
            {
                setTransferMapEntranceOption.Active = true;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "关闭"))
            {
                setTransferMapEntranceOption.Active = false;
            }

            return setTransferMapEntranceOption;
        }
    }

    [LabelText("角色通用交互修改")]
    public class ActiveRoleRelationRecordCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3)
                return null;

            RoleRelationDataOption roleRelationDataOption = new RoleRelationDataOption();

            TextParserHelper.Assignment(roleRelationDataOption.Target_Role, parameters[0]);

            // Starts as None, so a switch text with neither keyword produces relations whose State
            // is None.
            ERecord record = ERecord.None;

            if (TextParserHelper.CheckKeyword(parameters[1],"开启"))
            {
                record = ERecord.Active;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "关闭"))
            {
                record = ERecord.UnActive;
            }

            var keys = parameters[2].Split('|').ToList();
            // Picks every editor relation entry whose Text contains any of the '|'-separated keys;
            // Find returns null only when no key is a substring, so one key can match several
            // entries, and each matched entry is added once.
            var list = MODHelper.EditorConfigRelationList.Where(o => keys.Find(r => o.Text.Contains(r)) != null).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                // Each selected relation is added with its Value as id and the shared state chosen
                // above.
                roleRelationDataOption.RelationData.Relations.Add(new OverrideRelationData()
                {
                    Id = list[i].Value,
                    State = record
                });
            }

            return roleRelationDataOption;
        }
    }
}
