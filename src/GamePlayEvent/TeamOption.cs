/*
 * Adds or removes each listed NPC from the hero's team and gathers the names of those whose team
 * membership changed into one popup. When adding, the NPC model in the scene is hidden. When
 * removing an NPC that is not in the team, its model is shown instead. Names are joined with "、"
 * in list order, and NoTip or an empty name list stops the popup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using Cinemachine;
using Game;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("角色设置队伍")]
    [HelpLink("https://docs.example/mod-commands#kjUMb")]
    public class TeamOption : BaseOption
    {
        [LabelText("角色列表")] [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")] public List<string> NpcKeys = new List<string>();

        [LabelText("是否加入队伍")] public bool IsAdd = true;
        [LabelText("不激活提示")] public bool NoTip;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string nameStr = "";
            for (int i = 0; i < NpcKeys.Count; i++)
            {
                // The NPC model is fetched before any branch, because both the show/hide and the
                // name lookup need it.
                MOD_Entity_Npc npc = BattleHelper.GetTarNpcModel(NpcKeys[i]);
                // Removing an NPC that is not a teammate only shows its model (SetActive is given
                // true). Its name is left out of the popup.
                if (IsAdd == false && !BattleHelper.SceneHeroData.HaveTeammate(NpcKeys[i]))
                {
                    await npc.SetActive(!IsAdd);
                }
                else
                {
                    string tmpName = "";
                    // Names come from the config when there is one: a localized random name if
                    // UseNamePool is set, otherwise the configured CharacterName. Without a
                    // config, the role data's Name is used.
                    if (npc.GetRoleData().ConfigData != null)
                    {
                        var configData = npc.GetRoleData().ConfigData;
                        if (configData != null)
                        {
                            if (configData.UseNamePool)
                            {
                                tmpName = Singleton<LocalizationHandler>.Instance.GetValue(npc.GetRoleData().RandomNameKey);
                            }
                            else
                            {
                                tmpName = configData.CharacterName.GetValue();
                            }
                        }
                    }
                    else
                    {
                        tmpName = npc.GetRoleData().Name;
                    }

                    if (IsAdd == true)
                    {
                        // An NPC that is already in the team is not added again, and its name is
                        // cleared so the popup only lists new members.
                        if (BattleHelper.SceneHeroData.HaveTeammate(NpcKeys[i]) == false)
                        {
                            await BattleHelper.SceneHeroData.AddTeamRole(NpcKeys[i]);
                        }
                        else
                        {
                            tmpName = "";
                        }
                        // The model is hidden on every add, even when the NPC was already a
                        // teammate.
                        await npc.SetActive(false);
                    }
                    else
                    {
                        await BattleHelper.SceneHeroData.RemoveTeamRole(NpcKeys[i]);
                    }

                    // Names are joined with "、". For example, adding A and B gives "A、B", followed
                    // by a space and the localized joined text.
                    if (!string.IsNullOrEmpty(tmpName))
                    {
                        if (!string.IsNullOrEmpty(nameStr))
                        {
                            nameStr += "、";
                        }
                        nameStr += tmpName;
                    }
                }
            }

            // The popup uses the leave text when IsAdd is false, and it is skipped entirely if no
            // name was collected.
            if (!NoTip && !string.IsNullOrEmpty(nameStr))
            {
                string tipStr = nameStr + " " + Singleton<LocalizationHandler>.Instance.GetGlobalValue("加入队伍");
                if (IsAdd == false)
                {
                    tipStr = nameStr + " " + Singleton<LocalizationHandler>.Instance.GetGlobalValue("离开队伍");
                }
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(tipStr);
            }
        }
    }
}
