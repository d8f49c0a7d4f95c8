/*
 * Adds Easy Save handling for FXPlaySound arrays. The element type is
 * ES3UserType_FXPlaySound.Instance at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FXPlaySoundArray : ES3ArrayType
	{
		public ES3UserType_FXPlaySoundArray() : base(typeof(FXPlaySound[]), ES3UserType_FXPlaySound.Instance)
		{
			ES3UserType_FXPlaySoundArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
