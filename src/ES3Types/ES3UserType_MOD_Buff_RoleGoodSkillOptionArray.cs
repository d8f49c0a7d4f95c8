/*
 * Registers an Easy Save array converter for Buff_RoleGoodSkillOption arrays, using the element
 * converter's Instance, which must exist first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RoleGoodSkillOptionArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleGoodSkillOptionArray() : base(typeof(MOD.Buff_RoleGoodSkillOption[]), ES3UserType_MOD_Buff_RoleGoodSkillOption.Instance)      
        {
            Instance = this;
        }
	}
}
