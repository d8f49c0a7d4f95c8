/*
 * Clears the saved module progress from the hall, either behind a confirmation dialog or at once.
 * With confirmation, the follow-up options in ConfigOpts run only after the player accepts. The
 * direct path runs no options, and it leaves the save alone while a tutorial module is current.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

/// <summary>
/// 删除模组存档
/// </summary>
namespace GamePlayEvent.Hall
{
    /// <summary>
    /// 删除模组存档
    /// </summary>
    public class DeleteModuleSaveData : BaseOption
    {
        /// <summary>
        /// When true, the dialog is skipped and the tutorial check decides instead.
        /// </summary>
        public bool IsNotConfirm = false;
        
        /// <summary>
        /// old
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOpts = new();
        /// <summary>
        /// Legacy view of ConfigOpts. The getter refreshes the cached list from ConfigOpts before
        /// returning it, and the setter stores in ConfigOpts the result of adding the given options
        /// to it.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Opts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachOpts, ConfigOpts);
                return _cachOpts;
            }

            set
            {
                ConfigOpts = GameHelper.BaseOptionAddList(ConfigOpts, value);
            }
        }

        /// <summary>
        /// 选项列表
        /// </summary>
        public List<BaseOption> ConfigOpts = new();
        
        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            if (!IsNotConfirm)
            {
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("放弃旅行将会删除正在进行的模组存档", "确定", "取消", () =>
                {
                    Singleton<HallWorld>.Instance.ClearModuleSaveData(true);
                    if (Opts != null)
                    {
                        BattleHelper.TriggerOpts(Opts, BattleHelper.MapHero);
                    }
                }, () =>
                {
                    PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
                });
            }
            else
            {
                bool isClear = true;
                if (BattleHelper.CurModule != null && BattleHelper.CurModule.IsTutorial)
                {
                    isClear =false;
                }
                if (isClear)
                {
                    Singleton<HallWorld>.Instance.ClearModuleSaveData(true);
                }
            }
        }
    }
}
