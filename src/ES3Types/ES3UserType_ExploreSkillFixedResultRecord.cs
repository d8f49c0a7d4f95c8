/*
 * Saves and loads an ExploreSkillFixedResultRecord as a SourceKey string plus a nested
 * FixedResultElement. The nested value is handed to
 * ES3UserType_ExploreSkillFixedResultElement.Instance on both write and read. That static field is
 * read each time these methods run, so the element type must be constructed by then. Unknown keys
 * are skipped, and the one-argument ReadObject<T> fills a new record.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"SourceKey",
		"FixedResultElement"
	})]
	public class ES3UserType_ExploreSkillFixedResultRecord : ES3ObjectType
	{
		public ES3UserType_ExploreSkillFixedResultRecord() : base(typeof(ExploreSkillFixedResultData.ExploreSkillFixedResultRecord))
		{
			ES3UserType_ExploreSkillFixedResultRecord.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			ExploreSkillFixedResultData.ExploreSkillFixedResultRecord exploreSkillFixedResultRecord = (ExploreSkillFixedResultData.ExploreSkillFixedResultRecord)obj;
			writer.WriteProperty("SourceKey", exploreSkillFixedResultRecord.SourceKey, ES3Type_string.Instance);
			// Delegates the nested element's two properties to the element type's handler instead
			// of writing them here.
			writer.WriteProperty("FixedResultElement", exploreSkillFixedResultRecord.FixedResultElement, ES3UserType_ExploreSkillFixedResultElement.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			ExploreSkillFixedResultData.ExploreSkillFixedResultRecord exploreSkillFixedResultRecord = (ExploreSkillFixedResultData.ExploreSkillFixedResultRecord)obj;
			foreach (string text in reader.Properties)
			{
				// Null or unknown names skip both checks and reach Skip below.
				if (text != null)
				{
					if (text == "SourceKey")
					{
						exploreSkillFixedResultRecord.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "FixedResultElement")
					{
						exploreSkillFixedResultRecord.FixedResultElement = reader.Read<ExploreSkillFixedResultData.ExploreSkillFixedResultElement>(ES3UserType_ExploreSkillFixedResultElement.Instance);
						continue;
					}
				}
				// Keeps the reader aligned by passing over a value no branch consumed.
				reader.Skip();
			}
		}

		// A record read from data that lacks FixedResultElement keeps whatever its constructor
		// assigns to that field.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			ExploreSkillFixedResultData.ExploreSkillFixedResultRecord exploreSkillFixedResultRecord = new ExploreSkillFixedResultData.ExploreSkillFixedResultRecord();
			this.ReadObject<T>(reader, exploreSkillFixedResultRecord);
			return exploreSkillFixedResultRecord;
		}

		public static ES3Type Instance;
	}
}
