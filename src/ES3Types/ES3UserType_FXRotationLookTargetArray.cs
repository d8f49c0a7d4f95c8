/*
 * Adds Easy Save handling for FXRotationLookTarget arrays. It uses
 * ES3UserType_FXRotationLookTarget.Instance as the element type when constructed.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FXRotationLookTargetArray : ES3ArrayType
	{
		public ES3UserType_FXRotationLookTargetArray() : base(typeof(FXRotationLookTarget[]), ES3UserType_FXRotationLookTarget.Instance)
		{
			ES3UserType_FXRotationLookTargetArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
