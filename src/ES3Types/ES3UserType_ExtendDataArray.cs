/*
 * Adds Easy Save handling for ResourceData.ExtendData arrays. The element type is
 * ES3UserType_ExtendData.Instance, read at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_ExtendDataArray : ES3ArrayType
	{
		public ES3UserType_ExtendDataArray() : base(typeof(ResourceData.ExtendData[]), ES3UserType_ExtendData.Instance)
		{
			ES3UserType_ExtendDataArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
