/*
 * Serializes HeroRoleData[] by handing each element to ES3UserType_HeroRoleData.Instance, which
 * must already be constructed when this constructor runs.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_HeroRoleDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_HeroRoleDataArray() : base(typeof(HeroRoleData[]), ES3UserType_HeroRoleData.Instance)
		{
			Instance = this;
		}
	}
}
