/*
 * Saves and loads GamePlayEvent.NPC.LookToHeroOption objects through Easy Save 3. WriteObject
 * emits the Target_Role, IsForce and _baseKey fields as named properties, and ReadObject matches
 * those names back onto an instance. The parameterless ReadObject builds a fresh object and hands
 * it to the filling overload. The array type reuses the element serializer held in the static
 * Instance, so the element type must be constructed first.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "IsForce", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_LookToHeroOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_LookToHeroOption() : base(typeof(GamePlayEvent.NPC.LookToHeroOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.LookToHeroOption)obj;
			
			// Target_Role is handed to the TargetData serializer's static Instance, so that
			// serializer must already be constructed before any LookToHeroOption is written.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsForce", instance.IsForce, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.LookToHeroOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsForce":
						instance.IsForce = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Stored names with no matching case are skipped, such as a property renamed
					// since the data was saved, so the reader stays positioned at the next
					// property. The field then keeps its constructor value.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.LookToHeroOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_LookToHeroOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_LookToHeroOptionArray() : base(typeof(GamePlayEvent.NPC.LookToHeroOption[]), ES3UserType_GamePlayEvent_NPC_LookToHeroOption.Instance)
		{
			Instance = this;
		}
	}
}
