/*
 * Adds Easy Save handling for FXRecordData arrays. It takes ES3UserType_FXRecordData.Instance as
 * the element type at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FXRecordDataArray : ES3ArrayType
	{
		public ES3UserType_FXRecordDataArray() : base(typeof(FXRecordData[]), ES3UserType_FXRecordData.Instance)
		{
			ES3UserType_FXRecordDataArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
