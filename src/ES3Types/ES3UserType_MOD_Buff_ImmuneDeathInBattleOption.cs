/*
 * Persists Buff_ImmuneDeathInBattleOption as five named properties: two enums, a nested
 * target-data object, an int count and a source string. Writing emits them in a fixed order.
 * Reading matches each stored name in a switch, so a save missing a name leaves that field at its
 * constructor value, and an unknown name is skipped. The array serializer needs this class's
 * Instance to exist before it is built.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TargetType","TargetAddData","ChangeType","Count","SourceKey"})]
	public class ES3UserType_MOD_Buff_ImmuneDeathInBattleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ImmuneDeathInBattleOption() : base(typeof(MOD.Buff_ImmuneDeathInBattleOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ImmuneDeathInBattleOption)obj;
			
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ImmuneDeathInBattleOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						// The enum goes through the shared enum serializer; the generic argument
						// decides which enum type the stored value becomes.
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			var instance = new MOD.Buff_ImmuneDeathInBattleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ImmuneDeathInBattleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This passes the element serializer's Instance as it stands at construction time, so the
		/// element serializer must already have been created for arrays to have an element type.
		/// </summary>
		public ES3UserType_MOD_Buff_ImmuneDeathInBattleOptionArray() : base(typeof(MOD.Buff_ImmuneDeathInBattleOption[]), ES3UserType_MOD_Buff_ImmuneDeathInBattleOption.Instance)
		{
			Instance = this;
		}
	}
}
