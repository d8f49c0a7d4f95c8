/*
 * Adds Easy Save handling for ExploreSkillFixedResultData[] arrays. The element handler is
 * ES3UserType_ExploreSkillFixedResultData.Instance, read when this constructor runs.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_ExploreSkillFixedResultDataArray : ES3ArrayType
	{
		public ES3UserType_ExploreSkillFixedResultDataArray() : base(typeof(ExploreSkillFixedResultData[]), ES3UserType_ExploreSkillFixedResultData.Instance)
		{
			ES3UserType_ExploreSkillFixedResultDataArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
