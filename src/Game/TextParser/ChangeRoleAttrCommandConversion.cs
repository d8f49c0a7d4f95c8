/*
 * Converts a role attribute-change command into a ChangeRoleValueOption. The first parameter names
 * the target role, and the second holds '|'-separated entries, each of which becomes one change
 * record. Life-state entries map keywords to an ELifeState. Other entries are resolved by
 * GetCheckAttr into attribute, skill and extra ids, with a fixed or a random value. Keywords in
 * the command text itself set the teammate-inclusion and non-blocking flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("角色修改属性")]
    public class ChangeRoleAttrCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            var data = new GamePlayEvent.ChangeRoleValueOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);

            var paramdatas = TextParserHelper.GetParams(parameters[1], '|');


            //那么这条消息是应用给全部队友
            if (TextParserHelper.CheckKeyword(command, "应用到所有队友"))
            {
                data.IncludeTeammates = true;
            }
            for (int j = 0; j < paramdatas.Count; j++)
            {

                if (paramdatas[j].Type == TextParserConfig.ParamCommandBindData.EType.LifeState)
                {
                    var tar = new GamePlayEvent.ChangeRoleValueOption.ChangeAttrData();

                    // The keywords are tested in this order. A life-state entry that matches none
                    // of them is still added, with ELifeState left at its default.
                    if (TextParserHelper.CheckKeyword(paramdatas[j].ParamContent, "重伤"))
                    {
                        tar.ELifeState = ELifeState.SevereWound;
                    }
                    else if (TextParserHelper.CheckKeyword(paramdatas[j].ParamContent, "倒下"))
                    {
                        tar.ELifeState = ELifeState.Death;
                    }
                    else if (TextParserHelper.CheckKeyword(paramdatas[j].ParamContent, "健康"))
                    {
                        tar.ELifeState = ELifeState.Healthy;
                    }
                    data.ChangeDatas.Add(tar);
                }
                else
                {
                    var checkConfig = TextParserHelper.GetCheckAttr(paramdatas[j].OrginContent);
                    // An entry whose attribute lookup is not usable is dropped and adds no record.
                    if (checkConfig.CheckDataCanUse())
                    {
                        var tar = new GamePlayEvent.ChangeRoleValueOption.ChangeAttrData();
                        tar.EheroType = checkConfig.CheckAttr;
                        tar.EskillType = checkConfig.CheckSkillId;
                        tar.EattrType = checkConfig.CheckExtraId;
                        // The value is the text after the last ':', and an entry with no ':'
                        // yields its whole text. For example "X:5" gives ChangeValue 5. "X:abc"
                        // fails int.TryParse, so it is stored as ConfigStr with IsRandomVaule set.
                        string str = paramdatas[j].OrginContent.Split(':').Last();
                        int num;
                        if (int.TryParse(str, out num))
                        {
                            tar.ChangeValue = num;
                        }
                        else
                        {
                            tar.IsRandomVaule = true;
                            tar.ConfigStr = str;
                        }
                        data.ChangeDatas.Add(tar);
                    }
                }
            }

            if (TextParserHelper.CheckKeyword(command, "不阻塞"))
            {
                data.IsUnBlock = true;
            }
            return data;
        }
    }
}
