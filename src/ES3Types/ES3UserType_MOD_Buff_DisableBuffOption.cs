/*
 * Saves and loads MOD.Buff_DisableBuffOption: a list of DisableBuffElementData, a target type with
 * additional target data, an IsRemove flag and a source key. The list is written through a
 * serializer looked up by type and read by its generic type alone. The target data uses its own
 * user-type Instance. Keys absent from the data leave fields unchanged, and unknown keys are
 * skipped.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Datas", "TargetType", "TargetAddData", "IsRemove", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DisableBuffOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DisableBuffOption() : base(typeof(global::MOD.Buff_DisableBuffOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DisableBuffOption)obj;
			
			// Datas is written with the serializer ES3TypeMgr returns for
			// List<DisableBuffElementData>, looked up on every write.
			writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.DisableBuffElementData>)));
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// Relies on ES3UserType_MOD_BuffTargetAdditionalData.Instance having been constructed
			// already.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DisableBuffOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// Reading Datas replaces the whole list on the object.
					case "Datas":
						instance.Datas = reader.Read<System.Collections.Generic.List<global::MOD.DisableBuffElementData>>();
						break;
					
					case "TargetType":
						instance.TargetType = reader.Read<global::MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<global::MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			// Defaults from the parameterless constructor survive for any key the data does not
			// contain.
			var instance = new global::MOD.Buff_DisableBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DisableBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is captured now, so it must be built first.
		/// </summary>
		public ES3UserType_MOD_Buff_DisableBuffOptionArray() : base(typeof(global::MOD.Buff_DisableBuffOption[]), ES3UserType_MOD_Buff_DisableBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
