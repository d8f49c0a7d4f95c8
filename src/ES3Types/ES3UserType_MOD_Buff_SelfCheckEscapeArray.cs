/*
 * Easy Save array converter for Buff_SelfCheckEscape arrays, wired to the element converter's
 * Instance, which must be set first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_SelfCheckEscapeArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SelfCheckEscapeArray() : base(typeof(MOD.Buff_SelfCheckEscape[]), ES3UserType_MOD_Buff_SelfCheckEscape.Instance)      
        {
            Instance = this;
        }
	}
}
