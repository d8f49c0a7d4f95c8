/*
 * Maps GamePlayEvent.NPC.MedicineOption to and from Easy Save 3 data: a TargetData under
 * Target_Role, the IsToHero and IgnoreGreatResult booleans, and the _baseKey string. The
 * constructor publishes itself in the static Instance, which the array type below reads as its
 * element serializer. Reading walks the stored property names and assigns the matching fields.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "IsToHero", "IgnoreGreatResult", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_MedicineOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_MedicineOption() : base(typeof(GamePlayEvent.NPC.MedicineOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.MedicineOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// The key strings written here must equal the case labels in ReadObject. On a mismatch
			// the value is sent to reader.Skip on load and the field keeps its default.
			writer.WriteProperty("IsToHero", instance.IsToHero, ES3Type_bool.Instance);
			writer.WriteProperty("IgnoreGreatResult", instance.IgnoreGreatResult, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.MedicineOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsToHero":
						instance.IsToHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IgnoreGreatResult":
						instance.IgnoreGreatResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates the object with its parameterless constructor before filling it, so
		/// MedicineOption needs one. Fields absent from the data keep the values that constructor
		/// set.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.MedicineOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_MedicineOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_MedicineOptionArray() : base(typeof(GamePlayEvent.NPC.MedicineOption[]), ES3UserType_GamePlayEvent_NPC_MedicineOption.Instance)
		{
			Instance = this;
		}
	}
}
