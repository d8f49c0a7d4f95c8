/*
 * Registers the array form of MOD.Buff_WildMaskEffectOption by wrapping the element serializer's
 * static Instance, which must exist first.
 */
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{	
	public class ES3UserType_MOD_Buff_WildMaskEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_WildMaskEffectOptionArray() : base(typeof(MOD.Buff_WildMaskEffectOption[]), ES3UserType_MOD_Buff_WildMaskEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
