/*
 * Saves and loads MOD.Buff_DamageOption under twelve keys: flags, a float damage ratio, a nested
 * DamageData, a target type with its additional data, a minimum damage and a source key. The
 * nested objects go through the static Instance of their own user-type serializers, so those
 * serializers must be constructed before this one writes or reads. Reading assigns only the keys
 * present in the data and skips any others. The array serializer at the end takes this type's
 * Instance when it is built.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsDirectDamage", "DamageRatio", "Damage", "TargetType", "TargetAddData", "ReplaceDamageByRecoverValue", "UseBuffLayer", "HitToSevereWound", "HitToDeath", "IsUnblock", "MinDamage", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DamageOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DamageOption() : base(typeof(global::MOD.Buff_DamageOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DamageOption)obj;
			
			writer.WriteProperty("IsDirectDamage", instance.IsDirectDamage, ES3Type_bool.Instance);
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
			// Passes whatever ES3UserType_MOD_DamageData.Instance holds at call time, so the
			// DamageData serializer must already be constructed.
			writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// TargetAddData is a type nested in BaseBuffOption and is written through its own
			// user-type serializer, not through a type lookup.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("ReplaceDamageByRecoverValue", instance.ReplaceDamageByRecoverValue, ES3Type_bool.Instance);
			writer.WriteProperty("UseBuffLayer", instance.UseBuffLayer, ES3Type_bool.Instance);
			writer.WriteProperty("HitToSevereWound", instance.HitToSevereWound, ES3Type_bool.Instance);
			writer.WriteProperty("HitToDeath", instance.HitToDeath, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnblock", instance.IsUnblock, ES3Type_bool.Instance);
			// MinDamage is stored as a plain int, and no range is checked here, so a negative
			// value round-trips unchanged.
			writer.WriteProperty("MinDamage", instance.MinDamage, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		// Fields whose keys are absent from the data keep the values the object already had;
		// nothing here resets them.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsDirectDamage":
						instance.IsDirectDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageRatio":
						instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Damage":
						instance.Damage = reader.Read<global::MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
						break;
					case "TargetType":
						// The nested enum BaseBuffOption.EBuffOptionTargetType is also used for
						// TargetType by the DisableBuff and DisableRewardAndPunishDice serializers
						// below.
						instance.TargetType = reader.Read<global::MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<global::MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "ReplaceDamageByRecoverValue":
						instance.ReplaceDamageByRecoverValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseBuffLayer":
						instance.UseBuffLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HitToSevereWound":
						instance.HitToSevereWound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HitToDeath":
						instance.HitToDeath = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnblock":
						instance.IsUnblock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MinDamage":
						instance.MinDamage = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object from the parameterless constructor supplies the defaults for any key
			// the data lacks.
			var instance = new global::MOD.Buff_DamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_Buff_DamageOption.Instance to be set first, since its current
		/// value is passed as the element type.
		/// </summary>
		public ES3UserType_MOD_Buff_DamageOptionArray() : base(typeof(global::MOD.Buff_DamageOption[]), ES3UserType_MOD_Buff_DamageOption.Instance)
		{
			Instance = this;
		}
	}
}
