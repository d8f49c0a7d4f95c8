/*
 * Registers an Easy Save array converter for Buff_ReversalExtraDiceBuff arrays, built from the
 * element converter's Instance, which must be constructed first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_ReversalExtraDiceBuffArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ReversalExtraDiceBuffArray() : base(typeof(MOD.Buff_ReversalExtraDiceBuff[]), ES3UserType_MOD_Buff_ReversalExtraDiceBuff.Instance)      
        {
            Instance = this;
        }
	}
}
