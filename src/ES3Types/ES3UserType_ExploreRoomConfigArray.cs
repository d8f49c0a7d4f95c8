/*
 * Adds Easy Save handling for ExploreRoomConfig[] arrays. It takes
 * ES3UserType_ExploreRoomConfig.Instance as the element type at the moment this constructor runs.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_ExploreRoomConfigArray : ES3ArrayType
	{
		public ES3UserType_ExploreRoomConfigArray() : base(typeof(ExploreRoomConfig[]), ES3UserType_ExploreRoomConfig.Instance)
		{
			ES3UserType_ExploreRoomConfigArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
