/*
 * Saves and loads GamePlayEvent.ActiveTargetSelectOption objects for Easy Save 3, storing a flag,
 * a nested TargetData record and the _baseKey string. The nested record is written and read
 * through the TargetData serializer's static Instance. The one-argument ReadObject creates a fresh
 * option before filling it.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"IsTriggerElement", "Target_Role", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_ActiveTargetSelectOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ActiveTargetSelectOption() : base(typeof(GamePlayEvent.ActiveTargetSelectOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ActiveTargetSelectOption)obj;
			writer.WriteProperty("IsTriggerElement", instance.IsTriggerElement, ES3Type_bool.Instance);
			// Target_Role is written through WriteProperty with its own user type, so it is stored
			// as a nested value rather than by reference.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ActiveTargetSelectOption)obj;
			// Only the three keys written above are recognised. Any other key is skipped after its
			// value is consumed.
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "IsTriggerElement":
						instance.IsTriggerElement = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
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

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ActiveTargetSelectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_ActiveTargetSelectOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the option serializer's Instance as the element type. That static is still null
		/// unless the option serializer was constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_ActiveTargetSelectOptionArray() : base(typeof(GamePlayEvent.ActiveTargetSelectOption[]), ES3UserType_GamePlayEvent_ActiveTargetSelectOption.Instance)
		{
			Instance = this;
		}
	}
}
