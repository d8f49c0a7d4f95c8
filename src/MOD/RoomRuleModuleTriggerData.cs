/*
 * Room display settings: condition checks, a cover texture and a map icon texture. ConfigChecks is
 * the serialized list, and Checks is an interface view over it. The setter of Checks merges
 * assigned checks into ConfigChecks, and the getter refreshes a non-serialized cache from
 * ConfigChecks on every read.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    //触发设置
    [LabelText("房间显示数据")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class RoomRuleModuleTriggerData:MOD_ES3Data
    {
        [ObsoleteRead]
        public System.Collections.Generic.List<IBranchCheck> Checks
        {
            set
            {
                ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
            }
            get
            {
                GameHelper.BranchCheckToList(ref _cachChecks,ConfigChecks);
                // Returns the cache field itself after the helper has refreshed it through ref.
                return _cachChecks;
            }
        }
        [ES3NonSerializable]
        private System.Collections.Generic.List<IBranchCheck> _cachChecks =  new System.Collections.Generic.List<IBranchCheck>();
        
        [LabelText("检测条件")]
        public System.Collections.Generic.List<BaseBranchCheck> ConfigChecks = new System.Collections.Generic.List<BaseBranchCheck>();
        [LabelText("房间封面")]
        public TextureResourceReference RoomCoverRes = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.TextModScene,
        };

        /// <summary>
        /// Shown in the inspector only when the module room type is MeshRoomConfig, yet it is
        /// always initialized and stored.
        /// </summary>
        [LabelText("地图-Icon配置")]
        [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig)")]
        public TextureResourceReference IconRes = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.MeshMapNodeIcon,
        };
    }
}
