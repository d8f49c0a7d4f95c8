/*
 * Holds a list of int Ids, an Index and a key string; it is the only option class here marked
 * [Serializable] without [ES3Serializable].
 */
using System;
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.Drop
{
    [Serializable]
    public class AddMythicalItem : IOptionFunction, IDataInit
    {
        [OdinSerialize]
        public List<int> Ids;

        [OdinSerialize]
        public int Index;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
