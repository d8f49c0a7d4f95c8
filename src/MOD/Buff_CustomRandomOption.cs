/*
 * Runs one weighted-random group of nested buff options. Each BuffRandomData pairs a weight with a
 * list of options. OnAction sums the weights, draws one number and runs every option of the chosen
 * group in order, awaiting each with the same buff, target and arguments. OnRemove first clears
 * the target's explore-skill fixed-result records for the source key. It then calls OnRemove on
 * every option of every group, not just the one that was drawn, since the draw is not stored.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    #region 配置所需
	public class BuffRandomData : MOD_ES3Data
	{
        [LabelText("随机权重值")]
        public int TarRandomValue;
        [LabelText("事件列表")]
        public List<BaseBuffOption> BuffOpts = new List<BaseBuffOption>();
    }
	#endregion
	
	[LabelText("Buff效果随机执行")]
	public class Buff_CustomRandomOption : BaseBuffOption
    {
        [LabelText("配置数据")]
        public List<BuffRandomData> ConfigData = new List<BuffRandomData>();

        public override async System.Threading.Tasks.Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (this.ConfigData == null || this.ConfigData.Count <= 0)
            {
                return;
            }

            int allCount = 0;
            for (int i = 0; i < this.ConfigData.Count; i++)
            {
                allCount += this.ConfigData[i].TarRandomValue;
            }

            // Unity's int Range excludes the upper bound. With weights 3 and 1 the total is 4, so
            // draws 0–2 pick the first group and 3 picks the second.
            int randomValue = UnityEngine.Random.Range(0, allCount);
            int tempValue = 0;
            BuffRandomData tarRunData = null;
            for (int i = 0; i < this.ConfigData.Count; i++)
            {
                BuffRandomData data = this.ConfigData[i];
                tempValue += data.TarRandomValue;
                // If every weight is 0, the draw is 0 and no running total exceeds it, so no group
                // runs.
                if (randomValue < tempValue)
                {
                    tarRunData = data;
                    break;
                }
            }

            if (tarRunData != null)
            {
                if (tarRunData.BuffOpts != null && tarRunData.BuffOpts.Count > 0)
                {
                    for (int i = 0; i < tarRunData.BuffOpts.Count; i++)
                    {
                        var tmpAct = tarRunData.BuffOpts[i];
                        if (tmpAct != null)
                        {
                            await tmpAct.OnAction(buff, target, paramArgs);
                        }
                    }
                }
            }
        }

        public override async System.Threading.Tasks.Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if(buff != null && target != null)
            {
                target.RemoveExploreSkillFixedResultRecord(buff.SourceKey);
            }

			if(this.ConfigData != null && this.ConfigData.Count > 0)
			{
				for(int i=0;i< this.ConfigData.Count;i++)
                {
					var tmpOpt = this.ConfigData[i];
					if(tmpOpt.BuffOpts != null && tmpOpt.BuffOpts.Count > 0)
                    {
						for(int j=0;j< tmpOpt.BuffOpts.Count;j++)
                        {
							var tmpAct = tmpOpt.BuffOpts[j];
							if (tmpAct != null)
							{
								await tmpAct.OnRemove(buff, target);
							}
                        }
                    }
                }
            }
        }
    }
}
