/*
 * Easy Save array converter for Buff_RoleAttrOption arrays, wired to the element converter's
 * Instance, which must already be set.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RoleAttrOptionArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleAttrOptionArray() : base(typeof(MOD.Buff_RoleAttrOption[]), ES3UserType_MOD_Buff_RoleAttrOption.Instance)      
        {
            Instance = this;
        }
	}
}
