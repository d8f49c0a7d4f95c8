/*
 * Holds one interaction element's settings: four public fields that the Easy Save user type writes
 * and reads by name.
 */
using UnityEngine;
using System;

namespace MOD
{
    /// <summary>
    /// 互动元素配置
    /// </summary>
    [Serializable]
    public class InteractionElementData
    {
        public enum EInteractTargetType
        {
            Self,
        }
        public EInteractionType InteractionType;

        public EDamageAttr DamageAttr;

        public int BuffId;

        public EInteractTargetType TargetType;
    }
}
