/*
 * Runs configured effects depending on condition checks. CheckOption takes one list of branch
 * checks and runs either its success or its fail effects. CheckSwitchOption walks several
 * condition groups and runs the effects of the first group whose checks all pass. A group passes
 * when none of its checks reports IsReach false, so an empty check list always passes. Effects are
 * awaited one after another in list order, and null entries are skipped.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.Check
{

    [Sirenix.OdinInspector.LabelText("判断检测")]
    [HelpLink("https://docs.example/gameplay-options#CpNRo")]
    public class CheckOption : BaseOption
    {
        /// <summary>
        /// Easy Save leaves this out of saves; it is only the working list handed to GameHelper,
        /// and ConfigChecks is what gets stored.
        /// </summary>
        [ES3NonSerializable]
        private List<IBranchCheck> _cachChecks  = new List<IBranchCheck>() ;

        [ObsoleteRead]
        public List<IBranchCheck> Checks 
        { 
            // Each read passes the cache by ref, together with ConfigChecks, to GameHelper and
            // returns whatever the cache field then holds. The setter folds the assigned checks
            // into ConfigChecks and does not touch the cache.
            get
            {
                GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
                return _cachChecks;
            }
            set
            {
                ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
            }
        }

        [Sirenix.OdinInspector.LabelText("条件")]
        public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

        [Sirenix.OdinInspector.LabelText("成功效果")]
        public List<BaseOption> ConfigSuccessOpts = new List<BaseOption>();

        [ES3NonSerializable]
        private List<IOptionFunction> _cachSuccessOpts = new List<IOptionFunction>();

        [ObsoleteRead]
        public List<IOptionFunction> SuccessOpts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachSuccessOpts, ConfigSuccessOpts);
                return _cachSuccessOpts;
            }
            set
            {
                ConfigSuccessOpts = GameHelper.BaseOptionAddList(ConfigSuccessOpts, value);
            }
        }


        [Sirenix.OdinInspector.LabelText("失败效果")]
        public List<BaseOption> ConfigFailOpts = new List<BaseOption>();

        [ES3NonSerializable]
        private List<IOptionFunction> _cachFailOpts = new List<IOptionFunction>();

        [ObsoleteRead]
        public List<IOptionFunction> FailOpts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachFailOpts, ConfigFailOpts);
                return _cachFailOpts;
            }
            set
            {
                ConfigFailOpts = GameHelper.BaseOptionAddList(ConfigFailOpts, value);
            }
        }
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Find returns the first check whose IsReach is false, so null means every check
            // passed, and evaluation stops at the first failing check. Example: checks [A passes,
            // B fails, C] return B, C is never asked, and the fail effects run.
            if (Checks.Find(o =>
            {
                bool isOk = !o.IsReach(element);
                return isOk;
            }) == null)
            {
                // Effects are read from ConfigSuccessOpts directly, not through the SuccessOpts
                // cache.
                for (int i = 0; i < ConfigSuccessOpts.Count; i++)
                {
                    if (ConfigSuccessOpts[i] != null)
                    {
                        await ConfigSuccessOpts[i].Enter(element);
                    }
                }
            }
            else
            {
                for (int i = 0; i < ConfigFailOpts.Count; i++)
                {
                    if (ConfigFailOpts[i] != null)
                    {
                        await ConfigFailOpts[i].Enter(element);
                    }
                }
            }
        }

        
        /// <summary>
        /// Uses the same all-pass test as Run but runs no effects; an empty Checks list yields
        /// true.
        /// </summary>
        public bool IsReach(MOD_Entity_BaseUnit element)
        {
            return Checks.Find(o =>
            {
                bool isOk = !o.IsReach(element);
                return isOk;
            }) == null;
        }
    }

    [Sirenix.OdinInspector.LabelText("多项判断检测")]
    [HelpLink("https://docs.example/gameplay-options#AfxxH")]
    public class CheckSwitchOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("判断列表")]
        public List<SwitchOption> CheckOptions = new List<SwitchOption>();

        /// <summary>
        /// The Odin expression keeps every entry's foldout expanded in the inspector.
        /// </summary>
        [OnStateUpdate("@$property.State.Expanded = true")]
        [Sirenix.OdinInspector.LabelText("判断器")]
        public class SwitchOption : MOD_ES3Data
        {
            [LabelText("触发条件")]
            public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();

            [Sirenix.OdinInspector.LabelText("效果列表")]
            public List<BaseOption> Options = new List<BaseOption>();
        }
        
        /// <summary>
        /// Returns true as soon as any entry's checks all pass. An entry with no checks counts as
        /// passing, and an empty CheckOptions list gives false.
        /// </summary>
        public bool IsValid(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < CheckOptions.Count; i++)
            {
                if (CheckOptions[i].Checks.Find(o =>
                {
                    bool isOk = !o.IsReach(element);
                    return isOk;
                }) == null)
                {
                    return true;
                }
            }
            return false;
        }

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Entries act like switch cases in list order. The first entry whose checks all pass
            // runs its effects and the method returns, so later matching entries never run; with
            // no match nothing happens. Example: entries [fails, passes, passes] run only the
            // second entry's effects.
            for (int i = 0; i < CheckOptions.Count; i++)
            {
                SwitchOption data = CheckOptions[i];
                if (data.Checks.Find(o =>
                {
                    bool isOk = !o.IsReach(element);
                    return  isOk;
                }) == null)
                {
                    // As in CheckOption, null entries are skipped before Enter.
                    for (int j = 0; j < data.Options.Count; j++)
                    {
                        if (data.Options[j] != null)
                        {
                            await data.Options[j].Enter(element);
                        }
                    }
                    return;
                }
            }
        }
    }
}
