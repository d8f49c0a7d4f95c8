/*
 * Holds a map's default background and a list of room triggers, each pairing branch checks with a
 * cover texture. Both classes are saved through the ES3 user types.
 */
using System.Collections.Generic;

namespace MOD
{
    /// <summary>
    /// 地图背景
    /// </summary>
    [ES3Serializable]
    public partial class MapBgTrigger
    {
        /// <summary>
        /// 默认地图背景
        /// </summary>
        public TextureResourceReference DefaultMapBg;

        public List<MapRoomBgTriggerData> TriggerDatas;
    }

    /// <summary>
    /// 地图房间背景触发数据
    /// </summary>
    [ES3Serializable]
    public partial class MapRoomBgTriggerData {

        public List<BaseBranchCheck> ConfigChecks;
        
        public TextureResourceReference RoomCoverRes;
    }
}
