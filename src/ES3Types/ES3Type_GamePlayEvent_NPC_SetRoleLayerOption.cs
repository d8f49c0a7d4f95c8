/*
 * Saves and loads GamePlayEvent.NPC.SetRoleLayerOption with Easy Save 3, writing Target, Layer and
 * _baseKey by name and reading them back in whatever order they are stored. An array serializer
 * built on the element type's static Instance follows.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target", "Layer", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_SetRoleLayerOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_SetRoleLayerOption() : base(typeof(GamePlayEvent.NPC.SetRoleLayerOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.SetRoleLayerOption)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Layer is written through the generic enum serializer. The read side names
			// ESeekerType so the value comes back as that enum.
			writer.WriteProperty("Layer", instance.Layer, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.SetRoleLayerOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Layer":
						instance.Layer = reader.Read<ESeekerType>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognised names are skipped, so extra properties in saved data do not
					// stop the read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.SetRoleLayerOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_SetRoleLayerOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer having been constructed, so that its Instance is not
		/// null at this point.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_SetRoleLayerOptionArray() : base(typeof(GamePlayEvent.NPC.SetRoleLayerOption[]), ES3UserType_GamePlayEvent_NPC_SetRoleLayerOption.Instance)
		{
			Instance = this;
		}
	}
}
