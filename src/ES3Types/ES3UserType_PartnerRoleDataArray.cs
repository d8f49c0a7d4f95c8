/*
 * Registers the Easy Save array handler for PartnerRoleData[], passing each element to the
 * PartnerRoleData handler.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_PartnerRoleDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PartnerRoleDataArray() : base(typeof(PartnerRoleData[]), ES3UserType_PartnerRoleData.Instance)
		{
			Instance = this;
		}
	}
}
