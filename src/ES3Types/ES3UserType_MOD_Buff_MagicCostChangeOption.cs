/*
 * Saves and loads Buff_MagicCostChangeOption as a SwitchCostData object and a source key. Unlike
 * most serializers here, the nested Data serializer is not held in a static field. Writing and
 * reading both fetch it from the type manager by type on each call, so the two sides look up the
 * same serializer.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Data","SourceKey"})]
	public class ES3UserType_MOD_Buff_MagicCostChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_MagicCostChangeOption() : base(typeof(MOD.Buff_MagicCostChangeOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_MagicCostChangeOption)obj;
			
			// The type manager finds or makes the serializer of SwitchCostData, so the write
			// never gets a null type.
			writer.WriteProperty("Data", instance.Data, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SwitchCostData)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_MagicCostChangeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						// The read asks the type manager for the SwitchCostData serializer by the
						// same type the write used, so the stored Data is rebuilt by the matching
						// type.
						instance.Data = reader.Read<MOD.SwitchCostData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SwitchCostData)));
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any other stored name is skipped so the loop can go on to the next
						// property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_MagicCostChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_MagicCostChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_MagicCostChangeOptionArray() : base(typeof(MOD.Buff_MagicCostChangeOption[]), ES3UserType_MOD_Buff_MagicCostChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
