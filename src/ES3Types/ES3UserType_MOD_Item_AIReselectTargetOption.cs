/*
 * Saves and loads MOD.Item_AIReselectTargetOption with Easy Save through its single string
 * property, SourceKey. The creating ReadObject makes a new option and passes it to the filling
 * one, which reads SourceKey when present.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"SourceKey"})]
	public class ES3UserType_MOD_Item_AIReselectTargetOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AIReselectTargetOption() : base(typeof(MOD.Item_AIReselectTargetOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AIReselectTargetOption)obj;

			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AIReselectTargetOption)obj;
			// If the save holds no SourceKey, the loop assigns nothing and the field keeps its
			// prior value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Other names are skipped, so older or newer saves with different fields still
					// load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AIReselectTargetOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
