/*
 * Registers an Easy Save array converter for Buff_RoleAttrResultCheck arrays, using the element
 * converter's Instance, which must exist first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RoleAttrResultCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleAttrResultCheckArray() : base(typeof(MOD.Buff_RoleAttrResultCheck[]), ES3UserType_MOD_Buff_RoleAttrResultCheck.Instance)      
        {
            Instance = this;
        }
	}
}
