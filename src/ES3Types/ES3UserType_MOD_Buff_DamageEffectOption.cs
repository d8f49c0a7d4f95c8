/*
 * Saves and loads MOD.Buff_DamageEffectOption, which holds two lists of BaseBuffOption, an
 * AttackerOptFirst flag and a source key. On each write, the list serializer is looked up by type
 * through ES3TypeMgr. On read, reader.Read resolves the list type from its generic argument alone.
 * Unknown stored keys are skipped, and keys missing from the data leave the object's current
 * values.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "HitTargetOptions", "AttackerOptions", "AttackerOptFirst", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DamageEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DamageEffectOption() : base(typeof(global::MOD.Buff_DamageEffectOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DamageEffectOption)obj;
			
			// HitTargetOptions and AttackerOptions are both written with the serializer found for
			// List<BaseBuffOption>, looked up again on every call.
			writer.WriteProperty("HitTargetOptions", instance.HitTargetOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
			writer.WriteProperty("AttackerOptions", instance.AttackerOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
			writer.WriteProperty("AttackerOptFirst", instance.AttackerOptFirst, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DamageEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "HitTargetOptions":
						// Unlike the scalar cases, no ES3Type is passed here; the reader chooses
						// the serializer for the list type itself.
						instance.HitTargetOptions = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
						break;
					case "AttackerOptions":
						instance.AttackerOptions = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
						break;
					case "AttackerOptFirst":
						instance.AttackerOptFirst = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new global::MOD.Buff_DamageEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DamageEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance at construction, so that serializer must
		/// already exist.
		/// </summary>
		public ES3UserType_MOD_Buff_DamageEffectOptionArray() : base(typeof(global::MOD.Buff_DamageEffectOption[]), ES3UserType_MOD_Buff_DamageEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
