/*
 * Configures a mesh room's tip: a default tip type and description setting, plus a list of switch
 * entries, each with its own branch checks, tip type and description override. The nested entry
 * repeats UseDefaultDesc and OverrideSceneDesc. Both classes default UseDefaultDesc to true, and
 * the outer default tip type is None.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace MOD
{
    [Preserve]
    [ES3Serializable]
    public partial class MeshRoomTipConfigData {

        /// <summary>
        /// 默认提示类型
        /// </summary>
        public MeshRoomConfig.EMeshRoomTipType DefaultTipType = MeshRoomConfig.EMeshRoomTipType.None;
        /// <summary>
        /// 使用CSV中的描述信息
        /// </summary>
        public bool UseDefaultDesc = true;
        /// <summary>
        /// 覆盖场景提示内容
        /// </summary>
        public LocalizationKeyData OverrideSceneDesc;
        
        /// <summary>
        /// 转换条件
        /// </summary>
        public List<MeshRoomTipSwitchData> SwitchDatas;

        [Preserve]
        [ES3Serializable]
        public partial class MeshRoomTipSwitchData {
            public List<BaseBranchCheck> Checks;
            public MeshRoomConfig.EMeshRoomTipType TipType;
            /// <summary>
            /// 使用CSV中的描述信息
            /// </summary>
            public bool UseDefaultDesc = true;
            /// <summary>
            /// 覆盖场景提示内容
            /// </summary>
            public LocalizationKeyData OverrideSceneDesc;
        }
    }
}
