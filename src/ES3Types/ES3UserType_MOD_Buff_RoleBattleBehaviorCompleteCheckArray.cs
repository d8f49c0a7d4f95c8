/*
 * Registers an Easy Save array converter for Buff_RoleBattleBehaviorCompleteCheck arrays, built on
 * the element converter's Instance, which must be constructed beforehand.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RoleBattleBehaviorCompleteCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleBattleBehaviorCompleteCheckArray() : base(typeof(MOD.Buff_RoleBattleBehaviorCompleteCheck[]), ES3UserType_MOD_Buff_RoleBattleBehaviorCompleteCheck.Instance)      
        {
            Instance = this;
        }
	}
}
