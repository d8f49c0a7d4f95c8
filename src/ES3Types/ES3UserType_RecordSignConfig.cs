/*
 * Serializes RecordSignConfig for Easy Save 3. It handles a module key, an editor sheet key and
 * six lists of config objects, each list written as one named property. WriteObject looks up each
 * list's serializer through ES3TypeMgr by its full generic type. ReadObject reads each list back
 * by name, with the element type given as the type argument. ReadObject<T>(reader) creates the
 * object and then delegates to the filling overload. The array type at the end shares this
 * serializer as its element type.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ModuleKey", "ChaptRecordConfigs", "ChaptClueClassifies", "ChaptClueConfigs", "RuleModuleClueConfigs", "TaskChainConfigs", "EndingConfig", "cacheConfig", "EditorSheetKey"})]
	public class ES3UserType_RecordSignConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RecordSignConfig() : base(typeof(RecordSignConfig))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (RecordSignConfig)obj;
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Each list serializer is resolved at write time from the exact List<...> type. The
			// ES3Type used for the elements therefore depends on what ES3TypeMgr has registered
			// for MapRecordConfig and the other element types.
			writer.WriteProperty("ChaptRecordConfigs", instance.ChaptRecordConfigs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapRecordConfig>)));
			writer.WriteProperty("ChaptClueClassifies", instance.ChaptClueClassifies, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.RuleModuleClueClassify>)));
			writer.WriteProperty("ChaptClueConfigs", instance.ChaptClueConfigs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TrackClueConfig>)));
			writer.WriteProperty("RuleModuleClueConfigs", instance.RuleModuleClueConfigs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<RuleModuleClueConfig>)));
			writer.WriteProperty("TaskChainConfigs", instance.TaskChainConfigs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TaskChainConfig>)));
			writer.WriteProperty("EndingConfig", instance.EndingConfig, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ModuleEndingConfig>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (RecordSignConfig)obj;
			// Every stored property is visited once. Known names assign the field. Unknown names
			// are skipped so the reader moves past their value. A field with no stored property
			// keeps whatever the new instance already held.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ChaptRecordConfigs":
						instance.ChaptRecordConfigs = reader.Read<System.Collections.Generic.List<MapRecordConfig>>();
						break;
					case "ChaptClueClassifies":
						instance.ChaptClueClassifies = reader.Read<System.Collections.Generic.List<MOD.RuleModuleClueClassify>>();
						break;
					case "ChaptClueConfigs":
						instance.ChaptClueConfigs = reader.Read<System.Collections.Generic.List<TrackClueConfig>>();
						break;
					case "RuleModuleClueConfigs":
						instance.RuleModuleClueConfigs = reader.Read<System.Collections.Generic.List<RuleModuleClueConfig>>();
						break;
					case "TaskChainConfigs":
						instance.TaskChainConfigs = reader.Read<System.Collections.Generic.List<TaskChainConfig>>();
						break;
					case "EndingConfig":
						instance.EndingConfig = reader.Read<System.Collections.Generic.List<ModuleEndingConfig>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A new RecordSignConfig is built here. The overload above then fills it, so list
            // fields not present in the data stay as the constructor left them.
            var instance = new RecordSignConfig();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RecordSignConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_RecordSignConfig.Instance must already be set when this runs, or the element
		/// type passed to the base is null.
		/// </summary>
		public ES3UserType_RecordSignConfigArray() : base(typeof(RecordSignConfig[]), ES3UserType_RecordSignConfig.Instance)
		{
			Instance = this;
		}
	}
}
