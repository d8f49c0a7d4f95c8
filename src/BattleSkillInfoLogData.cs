/*
 * Turns a record of one skill use into a single localized battle log line. Non-magic skills report
 * the source, the targets and the skill, with an optional clause listing the items used. Magic
 * skills report the caster and the skill; when IsMagicEffected is set, they add a clause naming
 * the targets. Name keys are resolved through GetValue and joined with commas, and the templates
 * come from the LocalizationHandler singleton.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using Game;

public class BattleSkillInfoLogData : InfoLogBaseData
{
    public bool IsMagicSkill;
    public bool IsMagicEffected;
    public bool IsItemUsage;
    public List<LocalizationKeyData> ItemNameKeys;

    public LocalizationKeyData SkillNameKey;
    public LocalizationKeyData SourceNameKey;
    public List<LocalizationKeyData> TargetsNameKeys;

    public override string GetEffectLog()
    {
        string log = "";

        string skillName = SkillNameKey.GetValue();


        if (!IsMagicSkill)
        {
            string sourceName = "";
            string targetName = "";

            sourceName = SourceNameKey.GetValue();

            // With no targets the source is also reported as the target, so a self-use reads
            // source, source, skill.
            if (TargetsNameKeys != null && TargetsNameKeys.Count > 0)
            {
                for (int i = 0; i < TargetsNameKeys.Count; i++)
                {
                    targetName += TargetsNameKeys[i].GetValue();

                    // The comma goes only between names, so three targets give A,B,C with no
                    // trailing comma.
                    if (i < TargetsNameKeys.Count - 1)
                        targetName += ",";
                }
            }
            else
                targetName = sourceName;

            log = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-技能使用"), sourceName, targetName, skillName);

            string itemLog = "";
            // The item clause depends only on the flag and a non-null list, so an empty list still
            // yields a clause with an empty item name.
            if (IsItemUsage && ItemNameKeys != null)
            {
                string itemName = "";

                for (int i = 0; i < ItemNameKeys.Count; i++)
                {
                    var item = ItemNameKeys[i];
                    itemName += item.GetValue();

                    if (i < ItemNameKeys.Count - 1)
                        itemName += ",";
                }

                itemLog += string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-使用道具"), itemName);
            }

            // The item clause is joined to the skill line with a comma.
            if (!string.IsNullOrEmpty(itemLog))
                log = log + "," + itemLog;
        }
        else
        {
            string sourceName = "";
            string targetName = "";

            sourceName = SourceNameKey.GetValue();



            log = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-法术吟唱"), sourceName, skillName);


            if (IsMagicEffected)
            {
                // Unlike the non-magic branch, nothing falls back to the source here, so a null
                // list leaves the target slot empty.
                if (TargetsNameKeys != null)
                {
                    for (int i = 0; i < TargetsNameKeys.Count; i++)
                    {
                        targetName += TargetsNameKeys[i].GetValue();

                        if (i < TargetsNameKeys.Count - 1)
                            targetName += ",";
                    }
                }

                log = log + "," + string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-法术生效"), targetName);
            }
        }

        return log;
    }


}
