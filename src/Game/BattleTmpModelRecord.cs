using UnityEngine;

namespace Game
{
    /// <summary>
    /// 战斗中的循环特效记录
    /// </summary>
    public class BattleLoopEffectRecord
    {
        /// <summary>
        /// 特效
        /// </summary>
        public GameObject FXGameobject;

        /// <summary>
        /// 音效
        /// </summary>
        public string AudioKey;
    }


    /// <summary>
    /// 由于战斗过程中会修改模型配装,需要记录上一套的配置,恢复
    /// </summary>
    public class BattleTmpModelRecord
    {
        /// <summary>
        /// 是否使用当前角色
        /// </summary>
        public bool UseCurRole;

        /// <summary>
        /// 角色属性
        /// </summary>
        public MOD_Entity_Role RoleEntity;
    }

    /// <summary>
    /// 已经离开战场的角色
    /// </summary>
    public class BattleRemovedRole
    {
        /// <summary>
        /// IsAlly and Role record which side the removed role was on and which role it was.
        /// </summary>
        public string LinkKey;
        /// <summary>
        /// 是否是盟友
        /// </summary>
        public bool IsAlly;
        /// <summary>
        /// 角色
        /// </summary>
        public BattleRole Role;
    }
}
