/*
 * Saves and loads MOD.Buff_DiceCheckOption. Its fields are three dice-related enums, a nested
 * DiceCheckConfigData, an EnableDeathCheck flag, four lists of BaseBuffOption for the success,
 * great-success, fail and great-fail outcomes, and a source key. The enums share one serializer
 * and get their concrete type on read. The config uses its own user-type Instance. The four lists
 * use a type lookup on write and an untyped reader call on read. Unknown keys are skipped, and
 * missing keys leave fields untouched.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "DiceType", "DiceCheckType", "ResultCheckType", "DiceConfig", "EnableDeathCheck", "SuccessOptions", "GreatSuccessOptions", "FailOptions", "GreatFailOptions", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DiceCheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DiceCheckOption() : base(typeof(global::MOD.Buff_DiceCheckOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DiceCheckOption)obj;
			
			// DiceType, DiceCheckType and ResultCheckType all use ES3Type_enum; their enum types
			// differ and are told apart only by the generic argument when reading.
			writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
			writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
			// DiceConfig goes through ES3UserType_MOD_DiceCheckConfigData.Instance, which must be
			// set before this call.
			writer.WriteProperty("DiceConfig", instance.DiceConfig, ES3UserType_MOD_DiceCheckConfigData.Instance);
			writer.WriteProperty("EnableDeathCheck", instance.EnableDeathCheck, ES3Type_bool.Instance);
			// Each of the four outcome lists gets its serializer from ES3TypeMgr by the same
			// List<BaseBuffOption> type, looked up once per property.
			writer.WriteProperty("SuccessOptions", instance.SuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
			writer.WriteProperty("GreatSuccessOptions", instance.GreatSuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
			writer.WriteProperty("FailOptions", instance.FailOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
			writer.WriteProperty("GreatFailOptions", instance.GreatFailOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DiceCheckOption)obj;
			// Each key present in the data replaces the whole field; a list read here replaces any
			// list the object already held rather than merging with it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DiceType":
						instance.DiceType = reader.Read<global::MOD.EDiceType>(ES3Type_enum.Instance);
						break;
					case "DiceCheckType":
						instance.DiceCheckType = reader.Read<global::MOD.EDiceCheckType>(ES3Type_enum.Instance);
						break;
					case "ResultCheckType":
						instance.ResultCheckType = reader.Read<global::MOD.EDiceResultCheckType>(ES3Type_enum.Instance);
						break;
					case "DiceConfig":
						instance.DiceConfig = reader.Read<global::MOD.DiceCheckConfigData>(ES3UserType_MOD_DiceCheckConfigData.Instance);
						break;
					case "EnableDeathCheck":
						instance.EnableDeathCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SuccessOptions":
						instance.SuccessOptions = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
						break;
					case "GreatSuccessOptions":
						instance.GreatSuccessOptions = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
						break;
					case "FailOptions":
						instance.FailOptions = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
						break;
					case "GreatFailOptions":
						instance.GreatFailOptions = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are skipped so the reader stays aligned for the next key.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Any outcome list whose key is missing from the data keeps whatever the parameterless
			// constructor assigned.
			var instance = new global::MOD.Buff_DiceCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DiceCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already be constructed, because its Instance is captured
		/// here.
		/// </summary>
		public ES3UserType_MOD_Buff_DiceCheckOptionArray() : base(typeof(global::MOD.Buff_DiceCheckOption[]), ES3UserType_MOD_Buff_DiceCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
