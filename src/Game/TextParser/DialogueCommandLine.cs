/*
 * Turns one dialogue line, made of a role command and its text, into a narrator, black-screen or
 * NPC dialogue option. The role command is trimmed of colons and split on '-', and its first
 * segment picks the branch. Parameters are pulled once from the whole role command. Each branch
 * reads only the parameter types it uses and ignores the others. Within a branch, a later
 * parameter of the same type overwrites an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using GamePlayEvent;
using System.Xml.Serialization;
using GamePlayEvent.TimeLine;
using UnityEngine.UI;
using Newtonsoft.Json;
namespace Game.TextParser
{
    [LabelText("对话命令行")]
    public class DialogueCommandLine:BaseLine
    {
        /// <summary>
        /// A speaker followed by '-' separated modifier segments; full-width or ASCII colons at
        /// either end are removed before parsing.
        /// </summary>
        public string RoleCommand;     //角色命令
        [TextArea(4,8)]
        public string Text;            //文本内容    
        
        public override BaseOption ParseCommand()
        {
            //去首位符号
            string roleCommand = RoleCommand.Trim('：', ':');
            // Example: "A-B-C" gives ["A","B","C"]; with no '-' the list holds the whole command,
            // so First() below always has an element, even for an empty string.
            List<string> commands = roleCommand.Split('-').ToList();
            //第一个为演说者
            string firstProp = commands.First();         
            // Parameters come from the whole trimmed role command rather than from single
            // segments, so a parameter written in any segment is seen by every branch.
            var allParames = TextParserHelper.GetParams(roleCommand);

           
            //旁白
            if (TextParserHelper.CheckKeyword(firstProp, "旁白"))
            {
                ShowNarratorOption narratorOption = new ShowNarratorOption();
                narratorOption.Localization_Des.InputText = Text;
                // The voice-off keyword is searched in the whole role command, not just the
                // speaker segment.
                if (TextParserHelper.CheckKeyword(roleCommand, "关闭语音"))
                {
                    narratorOption.IsCloseVoice = true;
                }
                for (int i = 0; i < allParames.Count; i++)
                {
                    var keyPair = allParames[i];
                    string tempStr = keyPair.ParamContent;
                    switch (keyPair.Type)
                    {
                        case TextParserConfig.ParamCommandBindData.EType.Closeup:
                            narratorOption.ShowReference.ReferenceType = ETextureReferenceType.CloseUp;
                            narratorOption.ShowReference.Key = tempStr;
                            break;
                        case TextParserConfig.ParamCommandBindData.EType.Voice:
                            // Voice parameter content becomes the narrator's speaker override; a
                            // second Voice parameter replaces the first.
                            narratorOption.IsOverrideSpeeker = tempStr;
                            break;
                    }
                }
                return narratorOption;
            }
            //黑屏
            else if (TextParserHelper.CheckKeyword(firstProp, "黑屏"))
            {
                ShowBlackScreenOption blackScreenOption = new ShowBlackScreenOption();
                blackScreenOption.Localization_Des.InputText = Text;
                for (int i = 0; i < allParames.Count; i++)
                {
                    var keyPair = allParames[i];
                    string tempStr = keyPair.ParamContent;
                    // A black screen uses only Voice parameters; close-up and other types are
                    // ignored here.
                    if(keyPair.Type == TextParserConfig.ParamCommandBindData.EType.Voice)
                    {
                        blackScreenOption.OverrideSpeakRole = tempStr;
                    }
                }
                return blackScreenOption;
            }
            //NPC对话
            else
            {
                // The NPC branch builds a single dialogue entry holding the text, with the first
                // segment assigned as the target role.
                NpcEachDialogOption option = new NpcEachDialogOption();
                var eachData = new NpcEachDialogOption.EachData();
                option.Dialogs.Add(eachData);
                eachData.Data.Localization_DesKey.InputText = Text;
                TextParserHelper.Assignment(eachData.Target_Role, firstProp);
                if (TextParserHelper.CheckKeyword(roleCommand, "关闭语音"))
                {
                    eachData.Data.IsCloseVoice = true;
                }
                // Every segment, the speaker segment included, is checked for the "重载" keyword.
                for (int i = 0; i < commands.Count; i++)
                {
                    //是一个头像
                    var deskProp = commands[i];
                    if (TextParserHelper.CheckKeyword(deskProp,"重载"))
                    {
                        // The keyword is removed and the remainder becomes the head-icon key, e.g.
                        // "重载X" gives "X"; if several segments carry it, the last one wins.
                        string reloadKey = deskProp.Replace("重载", "");
                        eachData.Data.OverHeadReferenece = new TextureResourceReference();
                        eachData.Data.OverHeadReferenece.ReferenceType = ETextureReferenceType.HeadIcon;
                        eachData.Data.OverHeadReferenece.Key = reloadKey;
                    }
                }

                foreach (var item in allParames)
                {
                    string tempStr = item.ParamContent;
                    switch (item.Type)
                    {
                        //（头像名】头像类型
                        case TextParserConfig.ParamCommandBindData.EType.HeadIcon:
                            //指令
                            if (TextParserHelper.CheckKeyword(tempStr, "无头像"))
                            {
                                // The no-head keyword turns the head icon off instead of naming
                                // one; any other content is stored as the head icon name.
                                eachData.Data.IsCloseHead = true;
                            }
                            //头像
                            else
                            {
                                eachData.Data.HeadIconStr = tempStr;
                            }
                            break;
                        //<玩家心理-远程>框 框类型
                        case TextParserConfig.ParamCommandBindData.EType.DialogBox:
                            // Psychology and remote are tested independently, so one dialog-box
                            // parameter can set both the box type and the show type.
                            if (TextParserHelper.CheckKeyword(tempStr, "心理"))
                            {
                                eachData.Data.Type = DialogBoxData.EType.Psychology;
                            }
                            if (TextParserHelper.CheckKeyword(tempStr, "远程"))
                            {
                                eachData.Data.ShowType = UIDialogBoxElement.EType.Remote;
                            }
                            break;
                        //-语音某某
                        case TextParserConfig.ParamCommandBindData.EType.Voice:
                            eachData.Data.OverrideSpeaker = tempStr;
                            break;
                    }
                }
                return option;
            }
        }
    }
}
