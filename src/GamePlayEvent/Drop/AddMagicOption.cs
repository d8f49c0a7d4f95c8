/*
 * Holds a target role defaulting to TargetData.Current, a NameToId value named Magic and a key
 * string.
 */
using MOD;
using Sirenix.Serialization;
using System;
using UnityEngine;

namespace GamePlayEvent.Drop
{
    /// <summary>
    /// 添加魔术
    /// </summary>
    [Serializable,ES3Serializable]
    public class AddMagicOption : IOptionFunction,IDataInit
    {
        [OdinSerialize]
        public TargetData Target_Role = TargetData.Current;

        [OdinSerialize]
        public NameToId Magic;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
