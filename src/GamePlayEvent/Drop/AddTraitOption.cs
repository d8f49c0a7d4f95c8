/*
 * Holds a single int Id and a key string, both saved by the matching ES3 type.
 */
using System;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.Drop
{
    [Serializable,ES3Serializable]
    public class AddTraitOption : IOptionFunction,IDataInit
    {
        [OdinSerialize]
        public int Id;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
