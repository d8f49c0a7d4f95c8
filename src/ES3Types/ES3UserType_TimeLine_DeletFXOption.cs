/*
 * Serializes GamePlayEvent.TimeLine.DeletFXOption for Easy Save 3 with six properties: Target_Role
 * as TargetData, IsClear as a bool, Fx as a GameObject, FxReference through the
 * PrefabResoureReference serializer, and EffectName and _baseKey as strings. Unlike the other
 * fields, Fx is written by reference and not by value. Loading creates the object and assigns each
 * property whose key is found.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role","IsClear","Fx","FxReference","EffectName","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_DeletFXOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_DeletFXOption() : base(typeof(GamePlayEvent.TimeLine.DeletFXOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.DeletFXOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsClear", instance.IsClear, ES3Type_bool.Instance);
			// WritePropertyByRef stores the GameObject as a reference and does not serialize its
			// contents.
			writer.WritePropertyByRef("Fx", instance.Fx);
			// FxReference goes through its own user-type serializer, whose Instance must already
			// be set.
			writer.WriteProperty("FxReference", instance.FxReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("EffectName", instance.EffectName, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.DeletFXOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsClear":
						instance.IsClear = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Fx":
						instance.Fx = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "FxReference":
						instance.FxReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "EffectName":
						instance.EffectName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognised keys are skipped so the rest of the properties still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			// Every field starts at its constructor value and stays there if its key is absent
			// from the save.
			var instance = new GamePlayEvent.TimeLine.DeletFXOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_DeletFXOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read here, so the DeletFXOption type must be
		/// constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_DeletFXOptionArray() : base(typeof(GamePlayEvent.TimeLine.DeletFXOption[]), ES3UserType_GamePlayEvent_TimeLine_DeletFXOption.Instance)
		{
			Instance = this;
		}
	}
}
