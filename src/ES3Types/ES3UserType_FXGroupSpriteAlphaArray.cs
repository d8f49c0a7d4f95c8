/*
 * Adds Easy Save handling for FXGroupSpriteAlpha arrays. The element type is
 * ES3UserType_FXGroupSpriteAlpha.Instance, read at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FXGroupSpriteAlphaArray : ES3ArrayType
	{
		public ES3UserType_FXGroupSpriteAlphaArray() : base(typeof(FXGroupSpriteAlpha[]), ES3UserType_FXGroupSpriteAlpha.Instance)
		{
			ES3UserType_FXGroupSpriteAlphaArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
