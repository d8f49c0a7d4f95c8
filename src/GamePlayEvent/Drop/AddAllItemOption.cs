/*
 * Holds an optional item design tag, null when unset, and a key string marked [NonSerialized] for
 * Unity yet [OdinSerialize] for Odin.
 */
#define USE_DATA_PARSE
using System;
using Sirenix.Serialization;
using UnityEngine;
using MOD;

namespace GamePlayEvent.Drop
{
    [Serializable,ES3Serializable]
    public class AddAllItemOption : IOptionFunction, IDataInit
    {
        [OdinSerialize]
        public ItemData.EItemDesignTag? Tag;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
