/*
 * Serializes GamePlayEvent.TimeLine.ShowFXToNodeOption for Easy Save 3 as thirteen named
 * properties. These cover an effect string and prefab reference, frame-effect settings, a target
 * role, an enum point type, a duration and flags. WriteObject emits them in one fixed order, and
 * ReadObject restores them by name, skipping any it does not know; the parameterless ReadObject
 * supplies the new object it fills. Nested values go through other user types' static Instance
 * fields, and the array type reuses this type's Instance, so those types must be built first.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Fx","FxReference","UseFrameEffect","EffectName","FrameAnimName","PerformanceNodeKey","Target_Role","SpriteAnim","IsNoBackDefaultAnim","Type","Duartion","IsUnBlock","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowFXToNodeOption : ES3ObjectType
	{
		/// <summary>
		/// Holds the last constructed instance; stays null until the constructor has run.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowFXToNodeOption() : base(typeof(GamePlayEvent.TimeLine.ShowFXToNodeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowFXToNodeOption)obj;
			
			writer.WriteProperty("Fx", instance.Fx, ES3Type_string.Instance);
			// FxReference, and later Target_Role and the enum Type, are each handed another type's
			// Instance exactly as it stands at the moment of the write.
			writer.WriteProperty("FxReference", instance.FxReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("UseFrameEffect", instance.UseFrameEffect, ES3Type_bool.Instance);
			writer.WriteProperty("EffectName", instance.EffectName, ES3Type_string.Instance);
			writer.WriteProperty("FrameAnimName", instance.FrameAnimName, ES3Type_string.Instance);
			writer.WriteProperty("PerformanceNodeKey", instance.PerformanceNodeKey, ES3Type_string.Instance);
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("SpriteAnim", instance.SpriteAnim, ES3Type_string.Instance);
			writer.WriteProperty("IsNoBackDefaultAnim", instance.IsNoBackDefaultAnim, ES3Type_bool.Instance);
			// Type goes through the generic enum type; on read, Read<ERolePointType> names the
			// enum to rebuild.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			// The stored key is spelled "Duartion", matching the field, the attribute list and the
			// read case; changing any one of them alone would make saved durations be skipped on
			// load.
			writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowFXToNodeOption)obj;
			// Names are handled in stream order, so a property may come before or after any other
			// without changing the result.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Fx":
						instance.Fx = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FxReference":
						instance.FxReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "UseFrameEffect":
						instance.UseFrameEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EffectName":
						instance.EffectName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FrameAnimName":
						instance.FrameAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PerformanceNodeKey":
						instance.PerformanceNodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "SpriteAnim":
						instance.SpriteAnim = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsNoBackDefaultAnim":
						instance.IsNoBackDefaultAnim = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<ERolePointType>(ES3Type_enum.Instance);
						break;
					case "Duartion":
						instance.Duartion = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Anything outside these thirteen names is skipped rather than failing the
						// load.
						reader.Skip();
						break;
				}
			}
		}
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Returns a new object per call; fields the stream lacks keep the constructor's
            // values.
            var instance = new GamePlayEvent.TimeLine.ShowFXToNodeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowFXToNodeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_ShowFXToNodeOptionArray() : base(typeof(GamePlayEvent.TimeLine.ShowFXToNodeOption[]), ES3UserType_GamePlayEvent_TimeLine_ShowFXToNodeOption.Instance)
		{
			Instance = this;
		}
	}
}
