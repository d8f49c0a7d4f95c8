/*
 * Maps EndingExperienceData to fourteen named save properties and back. Strings, ints and the
 * final bool use the built-in serializers, and NameKeyData uses
 * ES3UserType_LocalizationKeyData.Instance. The string list, the LocalizationKeyData list, the
 * GetClueRecord list and five int lists go through the type manager on write and generic reads on
 * load. Reading follows the stored names, so saves that lack a list still load, with that list at
 * its constructor value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Name", "NameKeyData", "EndingKey", "DesList", "DesKeyDataList", "SpacePoint", "MythologiyList", "ItemPoint", "ClueList", "HighLightList", "TraitList", "GreatOldOnesList", "GetMagicList", "IsReal"})]
	public class ES3UserType_EndingExperienceData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_EndingExperienceData() : base(typeof(EndingExperienceData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (EndingExperienceData)obj;
            
            writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			// NameKeyData is a single LocalizationKeyData written by its dedicated serializer.
			// DesKeyDataList below holds several of them through a list serializer, and the read
			// side mirrors both choices.
			writer.WriteProperty("NameKeyData", instance.NameKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
			// Name and DesList hold plain strings alongside their LocalizationKeyData forms. Both
			// forms are saved independently, and nothing here keeps them consistent with each
			// other.
			writer.WriteProperty("DesList", instance.DesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("DesKeyDataList", instance.DesKeyDataList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LocalizationKeyData>)));
			writer.WriteProperty("SpacePoint", instance.SpacePoint, ES3Type_int.Instance);
			// The five int lists share one serializer type, List<int>, so each is identified only
			// by its property name. Swapping two names would silently swap their contents on load.
			writer.WriteProperty("MythologiyList", instance.MythologiyList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("ItemPoint", instance.ItemPoint, ES3Type_int.Instance);
			writer.WriteProperty("ClueList", instance.ClueList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GetClueRecord>)));
			writer.WriteProperty("HighLightList", instance.HighLightList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("TraitList", instance.TraitList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("GreatOldOnesList", instance.GreatOldOnesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("GetMagicList", instance.GetMagicList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("IsReal", instance.IsReal, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (EndingExperienceData)obj;
            foreach(string propertyName in reader.Properties)
            {
                // A name repeated in the data is read each time, and the last value stays. Names
                // not listed below are skipped.
                switch(propertyName)
                {
                    
                    case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NameKeyData":
						instance.NameKeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DesList":
						instance.DesList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "DesKeyDataList":
						instance.DesKeyDataList = reader.Read<System.Collections.Generic.List<LocalizationKeyData>>();
						break;
					case "SpacePoint":
						instance.SpacePoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MythologiyList":
						instance.MythologiyList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "ItemPoint":
						instance.ItemPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ClueList":
						instance.ClueList = reader.Read<System.Collections.Generic.List<GetClueRecord>>();
						break;
					case "HighLightList":
						instance.HighLightList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "TraitList":
						instance.TraitList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "GreatOldOnesList":
						instance.GreatOldOnesList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "GetMagicList":
						instance.GetMagicList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "IsReal":
						instance.IsReal = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh instance takes any property absent from the data from EndingExperienceData's
			// parameterless constructor.
			var instance = new EndingExperienceData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_EndingExperienceDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Wraps the element serializer's Instance, which must be set before this constructor runs.
        /// </summary>
        public ES3UserType_EndingExperienceDataArray() : base(typeof(EndingExperienceData[]), ES3UserType_EndingExperienceData.Instance)
		{
			Instance = this;
		}
	}
}
