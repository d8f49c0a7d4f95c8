/*
 * Registers an Easy Save array converter for Buff_SelfCharacterIdCheck arrays, using the element
 * converter's Instance, which must exist first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_SelfCharacterIdCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SelfCharacterIdCheckArray() : base(typeof(MOD.Buff_SelfCharacterIdCheck[]), ES3UserType_MOD_Buff_SelfCharacterIdCheck.Instance)      
        {
            Instance = this;
        }
	}
}
