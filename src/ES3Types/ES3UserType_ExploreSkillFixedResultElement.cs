/*
 * Saves and loads an ExploreSkillFixedResultElement as two properties, an int RelationId and an
 * enum FixedResult. ES3UserType_ExploreSkillFixedResultRecord uses this type's Instance for its
 * nested FixedResultElement field, so this type must be constructed before records are written or
 * read. Reading matches keys by name and skips any it does not know.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"RelationId",
		"FixedResult"
	})]
	public class ES3UserType_ExploreSkillFixedResultElement : ES3ObjectType
	{
		public ES3UserType_ExploreSkillFixedResultElement() : base(typeof(ExploreSkillFixedResultData.ExploreSkillFixedResultElement))
		{
			ES3UserType_ExploreSkillFixedResultElement.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			ExploreSkillFixedResultData.ExploreSkillFixedResultElement exploreSkillFixedResultElement = (ExploreSkillFixedResultData.ExploreSkillFixedResultElement)obj;
			writer.WriteProperty("RelationId", exploreSkillFixedResultElement.RelationId, ES3Type_int.Instance);
			// The write side uses the generic enum type, while the read side names EDiceResult as
			// the target.
			writer.WriteProperty("FixedResult", exploreSkillFixedResultElement.FixedResult, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			ExploreSkillFixedResultData.ExploreSkillFixedResultElement exploreSkillFixedResultElement = (ExploreSkillFixedResultData.ExploreSkillFixedResultElement)obj;
			foreach (string text in reader.Properties)
			{
				// A null name matches neither key and drops through to Skip.
				if (text != null)
				{
					if (text == "RelationId")
					{
						exploreSkillFixedResultElement.RelationId = reader.Read<int>(ES3Type_int.Instance);
						continue;
					}
					if (text == "FixedResult")
					{
						exploreSkillFixedResultElement.FixedResult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						continue;
					}
				}
				// Reached only when neither branch continued, meaning the name was unknown or
				// null.
				reader.Skip();
			}
		}

		// Missing keys leave RelationId and FixedResult at whatever the new element's constructor
		// sets.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			ExploreSkillFixedResultData.ExploreSkillFixedResultElement exploreSkillFixedResultElement = new ExploreSkillFixedResultData.ExploreSkillFixedResultElement();
			this.ReadObject<T>(reader, exploreSkillFixedResultElement);
			return exploreSkillFixedResultElement;
		}

		public static ES3Type Instance;
	}
}
