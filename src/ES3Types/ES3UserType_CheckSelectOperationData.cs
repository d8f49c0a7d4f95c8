/*
 * Lets Easy Save 3 store and load CheckSelectOperationData and arrays of it. The object holds four
 * lists, three of SkillSelectData and one of BaseSelectData. Each list is written under its own
 * key and read back by key, in whatever order the stream holds them. CheckSelectInitiativeOption's
 * serializer reaches this one through Instance to handle its Data entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BestChecks", "GenerallyChecks", "BadChecks", "PassSelects")]
	public class ES3UserType_CheckSelectOperationData : ES3ObjectType
	{
		/// <summary>
		/// Set when the constructor runs, and read by the array type and by
		/// CheckSelectInitiativeOption's serializer, so construction must come first.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_CheckSelectOperationData() : base(typeof(global::CheckSelectOperationData))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CheckSelectOperationData)obj;
			
			// No list serializer is held here, so each one is looked up from the type manager by
			// list type.
			writer.WriteProperty("BestChecks", instance.BestChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::SkillSelectData>)));
			writer.WriteProperty("GenerallyChecks", instance.GenerallyChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::SkillSelectData>)));
			writer.WriteProperty("BadChecks", instance.BadChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::SkillSelectData>)));
			writer.WriteProperty("PassSelects", instance.PassSelects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseSelectData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CheckSelectOperationData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BestChecks":
						// No serializer is passed, so the reader resolves one from the requested
						// list type itself.
						instance.BestChecks = reader.Read<System.Collections.Generic.List<global::SkillSelectData>>();
						break;
					case "GenerallyChecks":
						instance.GenerallyChecks = reader.Read<System.Collections.Generic.List<global::SkillSelectData>>();
						break;
					case "BadChecks":
						instance.BadChecks = reader.Read<System.Collections.Generic.List<global::SkillSelectData>>();
						break;
					case "PassSelects":
						instance.PassSelects = reader.Read<System.Collections.Generic.List<global::BaseSelectData>>();
						break;
					// Unknown keys are skipped, and lists with no stored entry stay at their
					// constructed defaults.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CheckSelectOperationData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_CheckSelectOperationDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CheckSelectOperationDataArray() : base(typeof(global::CheckSelectOperationData[]), ES3UserType_CheckSelectOperationData.Instance)
		{
			Instance = this;
		}
	}
}
