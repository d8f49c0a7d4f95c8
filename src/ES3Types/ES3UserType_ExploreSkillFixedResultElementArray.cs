/*
 * Adds Easy Save handling for arrays of ExploreSkillFixedResultElement. It takes
 * ES3UserType_ExploreSkillFixedResultElement.Instance as the element type at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_ExploreSkillFixedResultElementArray : ES3ArrayType
	{
		public ES3UserType_ExploreSkillFixedResultElementArray() : base(typeof(ExploreSkillFixedResultData.ExploreSkillFixedResultElement[]), ES3UserType_ExploreSkillFixedResultElement.Instance)
		{
			ES3UserType_ExploreSkillFixedResultElementArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
