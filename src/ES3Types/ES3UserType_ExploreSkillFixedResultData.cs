/*
 * Saves and loads ExploreSkillFixedResultData through Easy Save using only its Records list. The
 * attribute also names _fixedResultElements, but neither method here writes or reads it, so any
 * such key in the data is skipped. The one-argument ReadObject<T> builds a new object and fills it
 * through the two-argument overload.
 */
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"_fixedResultElements",
		"Records"
	})]
	public class ES3UserType_ExploreSkillFixedResultData : ES3ObjectType
	{
		public ES3UserType_ExploreSkillFixedResultData() : base(typeof(ExploreSkillFixedResultData))
		{
			ES3UserType_ExploreSkillFixedResultData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			ExploreSkillFixedResultData exploreSkillFixedResultData = (ExploreSkillFixedResultData)obj;
			// Records is written with the ES3Type that ES3TypeMgr returns for a list of
			// ExploreSkillFixedResultRecord.
			writer.WriteProperty("Records", exploreSkillFixedResultData.Records, ES3TypeMgr.GetES3Type(typeof(List<ExploreSkillFixedResultData.ExploreSkillFixedResultRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			ExploreSkillFixedResultData exploreSkillFixedResultData = (ExploreSkillFixedResultData)obj;
			foreach (object propertyName in reader.Properties)
			{
				string text = (string)propertyName;
				// Any key other than Records falls to Skip, so the reader stays positioned at the
				// next property name.
				if (text == "Records")
				{
					exploreSkillFixedResultData.Records = reader.Read<List<ExploreSkillFixedResultData.ExploreSkillFixedResultRecord>>();
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Anything not stored under Records keeps its constructor value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			ExploreSkillFixedResultData exploreSkillFixedResultData = new ExploreSkillFixedResultData();
			this.ReadObject<T>(reader, exploreSkillFixedResultData);
			return exploreSkillFixedResultData;
		}

		public static ES3Type Instance;
	}
}
