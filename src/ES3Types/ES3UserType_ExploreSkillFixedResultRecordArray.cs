/*
 * Adds Easy Save handling for ExploreSkillFixedResultRecord arrays. It takes
 * ES3UserType_ExploreSkillFixedResultRecord.Instance as the element type when this constructor
 * runs.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_ExploreSkillFixedResultRecordArray : ES3ArrayType
	{
		public ES3UserType_ExploreSkillFixedResultRecordArray() : base(typeof(ExploreSkillFixedResultData.ExploreSkillFixedResultRecord[]), ES3UserType_ExploreSkillFixedResultRecord.Instance)
		{
			ES3UserType_ExploreSkillFixedResultRecordArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
