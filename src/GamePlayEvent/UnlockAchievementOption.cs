/*
 * Unlocks a Steam achievement chosen by AchievementId. The config row is found in ResManager's
 * achievement list, and the unlock uses its SteamId. An unknown id, or a Steam manager that is
 * missing or not initialised, does nothing.
 */
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;
using UnityEngine;
namespace GamePlayEvent
{
    [LabelText("解锁成就")]
    public class UnlockAchievementOption : BaseOption
    {
        [LabelText("Id")]
        [ValueDropdown("@MODHelper.EditorGameAchievementIdList")]
        public int AchievementId;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD.GameAchievementTableData config = Singleton<ResManager>.Instance.GameAchievementList.Find((MOD.GameAchievementTableData o) => 
            {
                return o.Id == AchievementId;
            });
            if (config != null)
            {
                bool allowUnlock = true;
                // When the achievement is bound to a module, the current module key must equal
                // BindingModule. If WorldContent or its module data is null, allowUnlock stays
                // true and the unlock goes ahead.
                if (string.IsNullOrEmpty(config.BindingModule)==false)
                {
                    if (BattleHelper.WorldContent != null)
                    {
                        var module_info = BattleHelper.WorldContent.GetModuleData();
                        if (module_info != null)
                        {
                            allowUnlock = module_info.ModuleKey == config.BindingModule;
                        }
                    }
                }
                if (allowUnlock)
                {
                    // Both checks are needed: the manager must exist and Steam must be
                    // initialised, otherwise the unlock is skipped without an error.
                    if (MonoSingleton<SteamRuntimeManager>.HasInstance && MonoSingleton<SteamRuntimeManager>.Instance.SteamManagerInitialized)
                    {
                        MonoSingleton<SteamRuntimeManager>.Instance.UnlockAchievement(config.SteamId);
                    }
                }
            }
        }
    }
}
