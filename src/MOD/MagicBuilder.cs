namespace MOD
{
    /// <summary>
    /// 魔法构建器
    /// 提供链式调用方式构建 MagicData
    /// 参照 DamageBuilder 的实现方式
    /// </summary>
    public class MagicBuilder
    {
        /// <summary>
        /// 创建魔法数据构建执行者
        /// </summary>
        public static MagicResultBuilder Magic()
        {
            // Starts from a fresh MagicData, so every field holds its declared default until the
            // caller fills Data.
            return new MagicResultBuilder(new MagicData());
        }
    }

    /// <summary>
    /// 魔法构建执行者
    /// 构建完成后不可修改 Data
    /// </summary>
    public class MagicResultBuilder
    {
        public MagicResultBuilder(MagicData data)
        {
            Data = data;
        }

        public MagicData Data { get; }

        /// <summary>
        /// 构建魔法数据
        /// </summary>
        public MagicData Build()
        {
            // Build runs BuildMagicEffect on the same instance and returns it, so calling Build
            // twice applies the damage rewrite twice.
            Data.BuildMagicEffect();
            return Data;
        }
    }
}
