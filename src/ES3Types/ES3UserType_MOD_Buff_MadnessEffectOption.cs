/*
 * Serializes Buff_MadnessEffectOption as seven named properties: a SpecificTarget flag with target
 * type and target data, a SpecificBuff flag with a buff id, a NotSyncOnRemove flag and the source
 * key. Each field is written and read independently, so the flags and the values beside them come
 * back as saved, in any combination. Reading matches names, so a save lacking any of them keeps
 * that field's constructor value.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"SpecificTarget","TargetType","TargetAddData","SpecificBuff","SpecificBuffId","NotSyncOnRemove","SourceKey"})]
	public class ES3UserType_MOD_Buff_MadnessEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_MadnessEffectOption() : base(typeof(MOD.Buff_MadnessEffectOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_MadnessEffectOption)obj;
			
			writer.WriteProperty("SpecificTarget", instance.SpecificTarget, ES3Type_bool.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			// SpecificBuff and SpecificBuffId are saved side by side but under separate keys; the
			// serializer does not tie the id to the flag.
			writer.WriteProperty("SpecificBuff", instance.SpecificBuff, ES3Type_bool.Instance);
			writer.WriteProperty("SpecificBuffId", instance.SpecificBuffId, ES3Type_int.Instance);
			writer.WriteProperty("NotSyncOnRemove", instance.NotSyncOnRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_MadnessEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SpecificTarget":
						instance.SpecificTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						// The nested target data is read through its own serializer, which
						// rebuilds the object stored under this key.
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "SpecificBuff":
						instance.SpecificBuff = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SpecificBuffId":
						instance.SpecificBuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NotSyncOnRemove":
						instance.NotSyncOnRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			// The object comes from its parameterless constructor and is then filled by the
			// overload above, which holds the one switch both read paths use.
			var instance = new MOD.Buff_MadnessEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_MadnessEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Arrays of this option hand each element to the serializer captured here, so that
		/// serializer must be built first.
		/// </summary>
		public ES3UserType_MOD_Buff_MadnessEffectOptionArray() : base(typeof(MOD.Buff_MadnessEffectOption[]), ES3UserType_MOD_Buff_MadnessEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
