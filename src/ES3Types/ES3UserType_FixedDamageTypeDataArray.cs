/*
 * Adds Easy Save handling for FixedDamageTypeData arrays. It takes
 * ES3UserType_FixedDamageTypeData.Instance as the element type when this constructor runs.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FixedDamageTypeDataArray : ES3ArrayType
	{
		public ES3UserType_FixedDamageTypeDataArray() : base(typeof(FixedDamageTypeData[]), ES3UserType_FixedDamageTypeData.Instance)
		{
			ES3UserType_FixedDamageTypeDataArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
