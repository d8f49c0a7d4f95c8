/*
 * Holds option lists for success, failure, great success and great failure, and TriggerOption runs
 * at most one of them for a dice result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayTag
{
    public class JudgeTagConfig:BaseTagConfig
    {
        [TabGroup("基础")]
        [LabelText("成功")]
        public List<BaseOption> SucOpt = new List<BaseOption>();
        [TabGroup("基础")]
        [LabelText("失败")]
        public List<BaseOption> FailOpt = new List<BaseOption>();
        [TabGroup("基础")]
        [LabelText("大成功")]
        public List<BaseOption> CreatSucOpt = new List<BaseOption>();
        [TabGroup("基础")]
        [LabelText("大失败")]
        public List<BaseOption> CreatFailOpt = new List<BaseOption>();
        
        /// <summary>
        /// A great result uses its own list when that list is non-empty, and otherwise falls back
        /// to the plain list if that list is not null. For example, GreatFail with CreatFailOpt
        /// empty runs FailOpt, and with FailOpt also null nothing runs. Any result other than these
        /// four values triggers nothing.
        /// </summary>
        public async Task TriggerOption(EDiceResult result, MOD_Entity_BaseUnit element)
        {
            if (result == EDiceResult.GreatSuccess)
            {
                if (CreatSucOpt != null && CreatSucOpt.Count>0)
                {
                    await BattleHelper.TriggerOpts(CreatSucOpt,element);
                    return;
                }

                if (SucOpt != null)
                {
                    await BattleHelper.TriggerOpts(SucOpt,element);
                    return;
                }
            }
            if (result == EDiceResult.Success && SucOpt != null)
            {
                await BattleHelper.TriggerOpts(SucOpt,element);
                return;
            }
            
            if (result == EDiceResult.GreatFail)
            {
                
                if (CreatFailOpt != null && CreatFailOpt.Count>0)
                {
                    await BattleHelper.TriggerOpts(CreatFailOpt,element);
                    return;
                }

                if (FailOpt != null)
                {
                    await BattleHelper.TriggerOpts(FailOpt,element);
                    return;
                }
            }
            
            if (result == EDiceResult.Fail && FailOpt != null)
            {
                await BattleHelper.TriggerOpts(FailOpt,element);
            }
        }
    }
}
