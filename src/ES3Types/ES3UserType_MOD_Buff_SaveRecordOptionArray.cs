/*
 * Registers an Easy Save array converter for Buff_SaveRecordOption arrays, built from the element
 * converter's Instance, which must exist first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_SaveRecordOptionArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SaveRecordOptionArray() : base(typeof(MOD.Buff_SaveRecordOption[]), ES3UserType_MOD_Buff_SaveRecordOption.Instance)      
        {
            Instance = this;
        }
	}
}
