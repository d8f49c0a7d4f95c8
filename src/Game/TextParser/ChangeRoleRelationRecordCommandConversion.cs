/*
 * Converts a role-relation command into a RoleRelationDataOption for the role named in the first
 * parameter. The second parameter is split into typed entries, and a switch on each entry's Type
 * fills the relation data. Numeric entries add a gold-paying override or set skill growth.
 * Trust-trigger entries add trust skills. Skill-check entries set the skill that can be taught.
 * Entries of any other type are ignored, and an entry of a handled type without a recognised
 * keyword changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("角色通用交互数据")]
    public class ChangeRoleRelationRecordCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            var data = new GamePlayEvent.NPC.RoleRelationDataOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            // Here '-' separates the entries, unlike the '|' used inside the content of a
            // trust-trigger entry.
            var paramdatas = TextParserHelper.GetParams(parameters[1], '-');
            for (int i = 0; i < paramdatas.Count; i++)
            {
                var paramdata = paramdatas[i];

                switch (paramdata.Type)
                {


                    // The keyword is tested on OrginContent, but the number is parsed from
                    // ParamContent. int.Parse throws if ParamContent is not an integer.
                    case TextParserConfig.ParamCommandBindData.EType.NumericalValue:
                        {
                            //收买金额
                            if (TextParserHelper.CheckKeyword(paramdata.OrginContent, "收买"))
                            {
                                // Each "收买" entry appends another override with Id 7 and Active
                                // state. Its pass condition uses the given gold amount with
                                // IsConsumeAttr set, so two such entries produce two overrides.
                                data.RelationData.Relations.Add(
                                        new OverrideRelationData()
                                        {
                                            Id = 7,
                                            State = MOD.ERecord.Active,
                                            OverrideSelect = new CheckSelectOperationData()
                                            {
                                                PassSelects = new List<BaseSelectData>
                                                {
                                                    new ItemAttrSelectPassSelectData()
                                                        {
                                                            IsConsumeAttr = true,
                                                            Attrs = new List<MOD.ExtraAttributeValue>
                                                            {
                                                                new MOD.ExtraAttributeValue()
                                                                {
                                                                    AttrType =  ERoleExtraAttribute.Gold,
                                                                    ChangeValue = int.Parse(paramdata.ParamContent),
                                                                },
                                                            },
                                                        },
                                                },
                                            },
                                        }
                                    );

                            }
                            //成长值
                            else if (TextParserHelper.CheckKeyword(paramdata.OrginContent, "成长"))
                            {
                                // SkillGrowUp holds a single value, so a later "成长" entry
                                // overwrites an earlier one.
                                data.RelationData.SkillGrowUp = int.Parse(paramdata.ParamContent);

                            }
                            break;
                        }

                    //可交互信任词条
                    case TextParserConfig.ParamCommandBindData.EType.TrustTrigger:
                        {
                            // ParamContent may list several triggers separated by '|'. Each part
                            // is matched against the four keywords in order, and unmatched parts
                            // are skipped. For example "赠与|可组队" adds Give and then TeamUp, and a
                            // repeated keyword adds its skill again.
                            var strArr = paramdata.ParamContent.Split('|').ToList();

                            for (int j = 0; j < strArr.Count; j++)
                            {
                                var obj = strArr[j];

                                if (TextParserHelper.CheckKeyword(obj, "赠与"))
                                {
                                    data.RelationData.TrustSkills.Add(ERoleTrustSkill.Give);
                                }
                                else if (TextParserHelper.CheckKeyword(obj, "传授"))
                                {
                                    data.RelationData.TrustSkills.Add(ERoleTrustSkill.Teach);
                                }
                                else if (TextParserHelper.CheckKeyword(obj, "救治"))
                                {
                                    data.RelationData.TrustSkills.Add(ERoleTrustSkill.Heal);
                                }
                                else if (TextParserHelper.CheckKeyword(obj, "可组队"))
                                {
                                    data.RelationData.TrustSkills.Add(ERoleTrustSkill.TeamUp);
                                }
                            }
                            break;
                        }

                    //技巧成长
                    case TextParserConfig.ParamCommandBindData.EType.SkillCheck:
                        {
                            //教人可传授技巧
                            if (TextParserHelper.CheckKeyword(paramdata.OrginContent, "传授"))
                            {
                                var checkData = TextParserHelper.GetCheckAttr(paramdata.ParamContent);
                                data.RelationData.TarSkill = checkData.CheckSkillId;
                            }
                            break;
                        }
                }
            }

            return data;
        }
    }
}
