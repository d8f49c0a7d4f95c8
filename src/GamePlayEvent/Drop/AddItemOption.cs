/*
 * Holds a target role, a single item Id, an optional Ids list and a key string.
 */
#define USE_LANGUAGE_SYSTEM
using System;
using System.Collections.Generic;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.Drop
{
    /// <summary>
    /// 添加道具
    /// </summary>
    [Serializable,ES3Serializable]
    public class AddItemOption : IOptionFunction,IDataInit
    {
        /// <summary>
        /// This is the only field here without [OdinSerialize]; it defaults to TargetData.Current
        /// and is stored for ES3 by its explicit serializer.
        /// </summary>
        [LabelText("添加道具对象"),HideLabel,NonSerialized]
        public TargetData Target_Role = TargetData.Current;

        [OdinSerialize]
        public int Id;

        [OdinSerialize]
        public List<int> Ids;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
