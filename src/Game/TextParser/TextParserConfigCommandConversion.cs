/*
 * Converts a parsed action command, made of a command string and its positional parameters, into a
 * gameplay option object. Each converter subclass checks the parameter count and returns null when
 * too few are given. Otherwise it builds one option, such as a camera move, role move, expression,
 * sound, animation, facing, room change, record, counter, clue or autosave. Optional modifiers are
 * found by keyword in the whole command string: each flag starts at a default and a keyword
 * changes it. The world-record and counter converters can also register a new record key in the
 * module's record config and save that config during conversion.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GamePlayEvent;
using GamePlayEvent.Explore;
using GamePlayEvent.Hero;
using GamePlayEvent.NPC;
using GamePlayEvent.Record;
using GamePlayEvent.Transfer;

namespace Game.TextParser
{
    /// <summary>
    /// Common base for action converters; the default returns null, the same value subclasses
    /// return when they cannot build an option.
    /// </summary>
    public class BaseCommandConversion : MOD_ES3Data
    {
        public virtual BaseOption TryConversion(string command, List<string> parameters) { return null; }
    }
    [LabelText("镜头移动")]
    public partial class MoveCameraCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // One parameter, the camera's target node, is enough.
            if (parameters.Count < 1) return null;

            GamePlayEvent.TimeLine.CameraFollowToNodeOption data = new GamePlayEvent.TimeLine.CameraFollowToNodeOption();
            TextParserHelper.Assignment(data.Target_Node, parameters[0]);
            return data;
        }
    }
    [LabelText("角色移动")]
    public class RoleMoveCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // Needs the moving role, the role to move near and an offset.
            if (parameters.Count < 3) return null;

            RoleMoveRoleNearby data = new RoleMoveRoleNearby();
            // Defaults are walking and looking at the target; the keywords below can switch these,
            // and any number of them can be combined in one command.
            data.MoveType = ERoleMoveType.Walk;
            TextParserHelper.Assignment(data.Target_SelfRole, parameters[0]);
            TextParserHelper.Assignment(data.Target_TarRole, parameters[1]);

            // The offset text is turned into a Vector2 by TextParserHelper.ToVector2.
            data.Offest   = TextParserHelper.ToVector2(parameters[2]);

            data.IsLookTarget = true;
            if (TextParserHelper.CheckKeyword(command, "不看向目标"))
            {
                data.IsLookTarget = false;
            }
            if (TextParserHelper.CheckKeyword(command, "奔跑"))
            {
                data.MoveType = ERoleMoveType.Run;
            }

            if (TextParserHelper.CheckKeyword(command, "关闭模型"))
            {
                data.IsUnActive = true;
            }

            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                data.IsUnBlock = true;
            }

            return data;
        }
    }
    [LabelText("角色表情")]
    public class RoleExpressionCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;
            GamePlayEvent.TimeLine.NpcEachDialogOption data = new GamePlayEvent.TimeLine.NpcEachDialogOption();
            GamePlayEvent.TimeLine.NpcEachDialogOption.EachData eachData = new GamePlayEvent.TimeLine.NpcEachDialogOption.EachData();
            data.Dialogs.Add(eachData);
            TextParserHelper.Assignment(eachData.Data.Target_Role, parameters[0]);

            // The dialog entry shows an expression; if the second parameter matches none of the
            // keywords, ExpressionBox keeps its default.
            eachData.Data.ShowType = UIDialogBoxElement.EType.Expression;
            if (TextParserHelper.CheckKeyword(parameters[1],"生气"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Angry;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "睡觉"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Sleep;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "悲伤"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Sad;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "疑惑"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Doubt;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "惊讶"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Surprised;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "快乐"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Happy;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "烦恼"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Fail;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "思考"))
            {
                eachData.Data.ExpressionBox = UIDialogBoxElement.EExpression.Ellipsis_Face;
            }

            return data;
        }
    }
    [LabelText("播放音效")]
    public class PlaySoundCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;
            PlaySoundOption data = new PlaySoundOption();
            data.Data.AudioReference.Key = parameters[0];

            data.IsNoBlock = true;
            // Takes the record key from the command's parameter bound to the CheckKey type;
            // StopPlaySoundCommandConversion sets the same kind of key from its first parameter.
            data.RecordKey = TextParserHelper.GetParamsByType(command,TextParserConfig.ParamCommandBindData.EType.CheckKey);
            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                data.IsNoBlock = false;
            }
            // Looping is off unless the command contains the keyword.
            if (TextParserHelper.CheckKeyword(command, "循环播放"))
            {
                data.IsLoop = true;
            }

            return data;
        }
    }
    [LabelText("中止音效")]
    public class StopPlaySoundCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;
            // Only the record key is needed to stop a sound.
            return new StopSoundOption() {RecordKey = parameters[0] };
        }
    }
    [LabelText("播放背景音乐")]
    public partial class PlayBGMCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;
            SetBgmOption opt = new SetBgmOption();
            // Collects the command's typed parameters so that the optional duration can be found.
            List<TextParserConfig.ParamData> paramData = TextParserHelper.GetParamsOverall(command);
            opt.Data = new AudioClipData()
            {
                AudioReference = new AudioResourceReference()
                {
                    ReferenceType = EAudioReferenceType.Bgm,
                    Key = parameters[0]
                }
            };
            //持续时间-淡出
            var fadeTime = paramData.Find(o => o.Type == TextParserConfig.ParamCommandBindData.EType.Duration);
            // With no duration parameter, FadeTime keeps its default; when present it is parsed
            // with the invariant culture and throws on non-numeric text.
            if (fadeTime != null)
            {
                opt.Data.FadeTime = float.Parse(fadeTime.ParamContent, System.Globalization.CultureInfo.InvariantCulture);
            }


            return opt;
        }
    }
    [LabelText("还原房间背景音乐")]
    public class BackRoomBGMCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            // At least one parameter is required, but its value is not used.
            if (parameters.Count < 1) return null;
            return new BackRoomBgmOption();
        }
    }
    [LabelText("使用动作")]
    public class PlayRoleAnimCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;

            PlayAnimOption data = new PlayAnimOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            // The sprite animation name is stored in lower case.
            string anims = parameters[1].ToLower();
            data.SpriteAnimName = anims;

            // Blocks by default; the keyword below turns this off.
            data.IsUnBlock = false;
            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                data.IsUnBlock = true;
            }
            if (TextParserHelper.CheckKeyword(command, "结束回到默认"))
            {
                data.IsEndToDefault = true;
            }
            return data;
        }
    }

    [LabelText("播放角色动画")]
    public partial class PlayAnimtorCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;

            PlayAnimtorOption data = new PlayAnimtorOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            string anims = parameters[1].ToLower();
            // Lower-cases the name and then capitalises its first letter, e.g. "IDLE" becomes
            // "Idle"; an empty name throws when anims[0] is read.
            string anims_1 = char.ToUpper(anims[0]) + anims.Substring(1);
            data.AnimName = anims_1;

            return data;
        }
    }
    [LabelText("设置角色朝向")]
    public class SetRoleDirCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;

            FreshNpcPosOption data = new FreshNpcPosOption();
            // Set is Dir, so only the direction is applied; a word matching neither side leaves
            // Dir at its default.
            data.Set = FreshNpcPosOption.ESet.Dir;
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);

            if (TextParserHelper.CheckKeyword(parameters[1], "左侧"))
            {
                data.Dir = ERoleDir.Left;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "右侧"))
            {
                data.Dir = ERoleDir.Right;
            }


            return data;
        }
    }
    [LabelText("角色去往房间")]
    public class RoleMoveRoomCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;
            RoleMoveToRoomOption data = new RoleMoveToRoomOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            // Only one room, parameters[1], is added to MoveRooms.
            data.MoveRooms.Add(parameters[1]);

            // Non-hero roles close their model on arrival by default; the keyword checks below can
            // override this in either direction.
            if (!data.Target_Role.IsHero)
            {
                data.IsReachClose = true;
            }

            data.MoveType = ERoleMoveType.Walk;
            if (TextParserHelper.CheckKeyword(command, "奔跑"))
            {
                data.MoveType = ERoleMoveType.Run;
            }
            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                data.IsUnBlock = true;
            }

            // "不关闭模型" contains "关闭模型", so the negative form is tested first.
            if (TextParserHelper.CheckKeyword(command, "不关闭模型"))
            {
                data.IsReachClose = false;
            }
            else if (TextParserHelper.CheckKeyword(command, "关闭模型"))
            {
                data.IsReachClose = true;
            }

            return data;
        }
    }
    [LabelText("角色传入房间")]
    public class RoleEnterRoomCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3) return null;

            EnterRoomOption data = new EnterRoomOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            data.RoomKey = parameters[1];

            TextParserHelper.Assignment(data.Target_Node, parameters[2]);

            // Both sides are checked independently; if both words appear, the right side wins
            // because it is assigned last.
            if (TextParserHelper.CheckKeyword(command, "左侧"))
            {
                data.RoleDir = ERoleDirCfg.Left;
            }
            if (TextParserHelper.CheckKeyword(command, "右侧"))
            {
                data.RoleDir = ERoleDirCfg.Right;
            }

            // The load transition is shown unless the command contains the keyword.
            if (TextParserHelper.CheckKeyword(command, "关闭切换效果"))
            {
                data.IsNoShowLoad = true;
            }

            return data;
        }
    }
    [LabelText("存储全局记录")]
    public class SaveRecordCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;

            SaveRecordOption data = new SaveRecordOption();
            data.RecordType = GamePlayEvent.Record.ERecordType.World;
            // Without the "自定义" keyword the key is a world key and is registered in the module's
            // record config if it is not already there.
            if (!TextParserHelper.CheckKeyword(command, "自定义"))
            {
                data.WorldKey = parameters[0];

                // The key is skipped if it is in ChaptRecords, and the early return skips it if it
                // is already in ChaptRecordConfigs; otherwise it is added and the config is saved,
                // a side effect of parsing.
                if (!CreatorHelper.ModuleEditorInfo.ChaptRecords.Contains(parameters[0]))
                {
                    var config = MODHelper.GetRecordSign(CreatorHelper.ModuleEditorInfo.ModuleKey, CreatorHelper.CreatorMode);
                    for (int i = 0; i < config.ChaptRecordConfigs.Count; i++)
                    {
                        if (config.ChaptRecordConfigs[i].RecordKey == parameters[0])
                        {
                            // The option is already complete at this point, so returning here only
                            // skips adding the key and saving.
                            return data;
                        }
                    }
                    config.ChaptRecordConfigs.Add(new MapRecordConfig() { RecordKey = parameters[0] });
                    config.Save();
                }
            }
            else
            {
                // Custom world keys are not registered in the record config.
                data.CustomWorldKey = parameters[0];
                data.UseCustomWorldKey = true;
            }

            return data;
        }
    }
    [LabelText("删除全局记录")]
    public class DeleteRecordCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;

            // Deletion sets only the world key and does not touch the record config.
            DeleteRecordOption data = new DeleteRecordOption();
            data.RecordType = GamePlayEvent.Record.ERecordType.World;

            data.WorldKey = parameters[0];



            return data;
        }
    }

    [LabelText("删除单位记录")]
    public class DeleteLocalRecordCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {

            if (parameters.Count < 1) return null;

            // Same as the world deletion, but scoped to an element key.
            DeleteRecordOption data = new DeleteRecordOption();
            data.RecordType = GamePlayEvent.Record.ERecordType.Element;

            data.ElementKey = parameters[0];



            return data;
        }
    }

    [LabelText("存储单位记录")]
    public class SaveUnitRecordCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;

            // Element records are not registered in the record config.
            SaveRecordOption data = new SaveRecordOption();
            data.RecordType = GamePlayEvent.Record.ERecordType.Element;

            data.ElementKey = parameters[0];



            return data;
        }
    }

    [LabelText("存储计数")]
    public class SaveCounterCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;

            CounterOption opt = new CounterOption();

            // World counters register their key as SaveRecordCommandConversion does, but only
            // ChaptRecords is checked before the key is added and saved.
            if (!TextParserHelper.CheckKeyword(command, "单位记录"))
            {
                opt.RecordType = GamePlayEvent.Record.ERecordType.World;
                opt.Key        = parameters[0];

                if (!CreatorHelper.ModuleEditorInfo.ChaptRecords.Contains(parameters[0]))
                {
                    var config = MODHelper.GetRecordSign(CreatorHelper.ModuleEditorInfo.ModuleKey, CreatorHelper.CreatorMode);
                    config.ChaptRecordConfigs.Add(new MapRecordConfig() { RecordKey = parameters[0] });
                    config.Save();
                }
            }
            else
            {
                opt.RecordType = GamePlayEvent.Record.ERecordType.Element;
                opt.Key        = parameters[0];
            }
           
            // Parsed as an integer with the current culture after any registration, so a bad count
            // throws after the config may already have been saved.
            opt.Count = int.Parse(parameters[1]);

        

            return opt;
        }
    }
    [LabelText("获得线索")]
    public class SetClueCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {

            if (parameters.Count < 1) return null;

            SetClueStateOption opt = new SetClueStateOption();
            // "A|B" gives two clue entries; String.Split keeps empty pieces, so "A||B" also adds
            // an entry with an empty key.
            if (parameters[0].Contains("|"))
            {
                parameters[0].Split('|').ToList().ForEach(o =>
                {
                    opt.data.Add(new SetClueStateOption.ClueRecordData() { ClueKey = o});
                });
            }
            else
            {
                opt.data.Add(new SetClueStateOption.ClueRecordData() { ClueKey = parameters[0] });
            }

            return opt;
        }
    }
    [LabelText("自动存档")]
    public class AutoSaveCommandConversion : BaseCommandConversion
    {
        public override BaseOption TryConversion(string command, List<string> parameters)
        {

            // Takes no parameters and returns a new option every time, never null.
            return new AutoSaveDataOption();
        }
    }
}
