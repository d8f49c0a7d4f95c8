/*
 * Adds Easy Save handling for ExtraAnimSpriteConfigData arrays. It takes
 * ES3UserType_ExtraAnimSpriteConfigData.Instance as the element type when constructed.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_ExtraAnimSpriteConfigDataArray : ES3ArrayType
	{
		public ES3UserType_ExtraAnimSpriteConfigDataArray() : base(typeof(ExtraAnimSpriteConfigData[]), ES3UserType_ExtraAnimSpriteConfigData.Instance)
		{
			ES3UserType_ExtraAnimSpriteConfigDataArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
