using System;

namespace MOD
{
    [ES3Serializable, Serializable]
    public partial class MapActionPowerData {
        /// <summary>
        /// 最大行动力
        /// </summary>
        public int MaxPower;
    }
}
