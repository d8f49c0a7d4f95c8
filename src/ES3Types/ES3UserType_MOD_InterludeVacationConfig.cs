/*
 * Saves and loads MOD.InterludeVacationConfig with Easy Save 3 as a set of named properties.
 * WriteObject emits all nine members in a fixed order, and each member goes through its own
 * serializer: the built-in ones for int, bool and string, other user types' static Instance for
 * the localization and consume data, and a type-manager lookup for the two lists. Reading matches
 * properties by name, so their order in the data does not matter. ReadObject<T>(reader) builds a
 * new config and passes it to the overload that fills an existing one. The array type takes the
 * element serializer from its static Instance, so that serializer has to be constructed first.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class, and the property
	/// list in the next attribute names the nine members this serializer handles.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"VacatId","TitleTxt","DecTxt","EffectTxt","Consume","Checks","Opts","EnableSeriousCheck","EditorSheetKey"})]
	public class ES3UserType_MOD_InterludeVacationConfig : ES3ObjectType
	{
		// The constructor sets this field to the newly created serializer, and it stays null until
		// then. Other serializers and the array type below read it.
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeVacationConfig() : base(typeof(MOD.InterludeVacationConfig))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeVacationConfig)obj;
			
			// VacatId
			writer.WriteProperty("VacatId", instance.VacatId, ES3Type_int.Instance);
			
			// TitleTxt
			writer.WriteProperty("TitleTxt", instance.TitleTxt, ES3UserType_LocalizationInterludeExtraKeyData.Instance);
			
			// DecTxt
			writer.WriteProperty("DecTxt", instance.DecTxt, ES3UserType_LocalizationInterludeExtraKeyData.Instance);
			
			// EffectTxt
			writer.WriteProperty("EffectTxt", instance.EffectTxt, ES3UserType_LocalizationInterludeExtraKeyData.Instance);
			
			// Consume
			writer.WriteProperty("Consume", instance.Consume, ES3UserType_MOD_InterludeExtraData.Instance);
			
		
			// Checks
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.BaseCheck>)));
			
		
			// Opts
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>)));
			
			// EnableSeriousCheck
			writer.WriteProperty("EnableSeriousCheck", instance.EnableSeriousCheck, ES3Type_bool.Instance);
			
			// EditorSheetKey
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeVacationConfig)obj;
			// Unknown property names fall through to reader.Skip(), so data with extra fields
			// still loads. Any of the nine names missing from the data leaves that member as the
			// instance already had it, for example at a new config's default.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "VacatId":
						instance.VacatId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TitleTxt":
						instance.TitleTxt = reader.Read<LocalizationInterludeExtraKeyData>(ES3UserType_LocalizationInterludeExtraKeyData.Instance);
						break;
					case "DecTxt":
						instance.DecTxt = reader.Read<LocalizationInterludeExtraKeyData>(ES3UserType_LocalizationInterludeExtraKeyData.Instance);
						break;
					case "EffectTxt":
						instance.EffectTxt = reader.Read<LocalizationInterludeExtraKeyData>(ES3UserType_LocalizationInterludeExtraKeyData.Instance);
						break;
					case "Consume":
						instance.Consume = reader.Read<MOD.InterludeExtraData>(ES3UserType_MOD_InterludeExtraData.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<InterludeEvent.BaseCheck>>();
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "EnableSeriousCheck":
						instance.EnableSeriousCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new MOD.InterludeVacationConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_InterludeVacationConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeVacationConfigArray() : base(typeof(MOD.InterludeVacationConfig[]), ES3UserType_MOD_InterludeVacationConfig.Instance)
		{
			Instance = this;
		}
	}
}
