/*
 * Adds Easy Save handling for FastPrefabPool arrays. The element type is
 * ES3UserType_FastPrefabPool.Instance at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FastPrefabPoolArray : ES3ArrayType
	{
		public ES3UserType_FastPrefabPoolArray() : base(typeof(FastPrefabPool[]), ES3UserType_FastPrefabPool.Instance)
		{
			ES3UserType_FastPrefabPoolArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
