/*
 * Registers an Easy Save array converter for Buff_RuleModuleStageCheck arrays, using the element
 * converter's Instance, which must exist first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RuleModuleStageCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RuleModuleStageCheckArray() : base(typeof(MOD.Buff_RuleModuleStageCheck[]), ES3UserType_MOD_Buff_RuleModuleStageCheck.Instance)      
        {
            Instance = this;
        }
	}
}
