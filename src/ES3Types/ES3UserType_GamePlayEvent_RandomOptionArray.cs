/*
 * Builds the Easy Save handler for RandomOption arrays, taking whatever RandomOption element
 * handler instance exists at construction.
 */
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	public class ES3UserType_GamePlayEvent_RandomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RandomOptionArray() : base(typeof(GamePlayEvent.RandomOption[]), ES3UserType_GamePlayEvent_RandomOption.Instance)
		{
			Instance = this;
		}
	}
}
