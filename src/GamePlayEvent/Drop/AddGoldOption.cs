/*
 * Holds a float gold amount, 0 by default, and a key string, both saved by the matching ES3 type.
 */
using System;
using GamePlayEvent;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.Drop
{
    [Serializable,ES3Serializable]
    public class AddGoldOption : IOptionFunction,IDataInit
    {
        [OdinSerialize]
        public float Gold;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
