/*
 * Easy Save array converter for Buff_SelfBuffCheck arrays, wired to the element converter's
 * Instance, which must be set first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_SelfBuffCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SelfBuffCheckArray() : base(typeof(MOD.Buff_SelfBuffCheck[]), ES3UserType_MOD_Buff_SelfBuffCheck.Instance)      
        {
            Instance = this;
        }
	}
}
