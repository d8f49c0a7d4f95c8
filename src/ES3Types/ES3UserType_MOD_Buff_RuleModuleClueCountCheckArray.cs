/*
 * Registers an Easy Save array converter for Buff_RuleModuleClueCountCheck arrays, built from the
 * element converter's Instance, which must be set first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RuleModuleClueCountCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RuleModuleClueCountCheckArray() : base(typeof(MOD.Buff_RuleModuleClueCountCheck[]), ES3UserType_MOD_Buff_RuleModuleClueCountCheck.Instance)      
        {
            Instance = this;
        }
	}
}
