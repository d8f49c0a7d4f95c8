/*
 * Item option that sets the source role's count of rerolls that do not consume luck to Count,
 * overwriting the previous value instead of adding to it.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 改变无消耗幸运次数
    /// </summary>
    [LabelText("改变首次重掷不消耗幸运的次数")]
    public class Item_ChangeNoConsumeLuckCount : ItemBaseOption
    {
        [LabelText("次数")]
        public int Count;
        
        ///脚本入口函数
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source != null && source.Data !=null)
            {
                source.Data.NoConsumeLuckCount = Count;
            }
        }
    }
}
