/*
 * Data-only buff option reporting EBuffType.GrabRoleOption. Its target type, its nested target
 * data and its tag flag are saved by the matching Easy Save 3 serializer, which writes
 * TargetAddData through its own nested serializer.
 */
using Unity.VisualScripting;

namespace MOD
{
    [ES3Serializable]
    public class Buff_GrabRoleOption : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.GrabRoleOption;

        
        
        /// <summary>
        /// 锚定角色中 使用谁的buff属性 
        /// </summary>
        public BaseBuffOption.EBuffOptionTargetType TargetType;


        /// <summary>
        /// 获取符合条件的角色的数据
        /// </summary>
        public BaseBuffOption.BuffTargetAdditionalData TargetAddData;
        
        /// <summary>
        /// 忽略特征筛选
        /// </summary>
        public bool IgnoreRoleTag;
    }
}
