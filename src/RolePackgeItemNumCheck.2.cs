/*
 * Plain serializable fields plus a nested enum with two members.
 */
using GamePlayEvent;
using System;
using UnityEngine;

[Serializable]
    public class RolePackgeItemNumCheck
    {
        /// <summary>
        /// The explicit values keep each member's number fixed even if the members are reordered.
        /// </summary>
        public enum EState
        {
            Ge = 0,
            Le= 1
        }

        public TargetData Target;
        public bool UseEquipsAndWeapon;
        public int TarCheckNum;
        public EState State;

        public string _key; 
    }
