namespace Game
{
    /// <summary>
    /// 敌人的物品记录
    /// 存在这样一种场景
    /// 获取假死携带的随机金钱时，携带者假死状态结束，
    /// 此时防止携带者实际方穿给主角或者携带的物品经过窃取到了随机的其他的敌人
    /// 使用此类记录敌人携带的物品
    /// </summary>
    public class BattleEnemyItemRecord
    {
        /// <summary>
        /// 携带者
        /// </summary>
        public BattleRole Role;

        /// <summary>
        /// 物品
        /// </summary>
        public MOD_Dynamic_Item Item;

        /// <summary>
        /// 令牌类型
        /// </summary>
        public ERoleExtraAttribute TokenType;

        /// <summary>
        /// 令牌值
        /// </summary>
        public int TokenValue;
    }
}
