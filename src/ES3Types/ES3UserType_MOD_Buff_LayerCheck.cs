/*
 * Saves and loads Buff_LayerCheck as four named properties: a self flag, a buff id, a comparison
 * enum and an int threshold. Both reading overloads share one switch on the stored name. The array
 * class below hands every element to this serializer.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"IsSelf","BuffId","CompareType","Value"})]
	public class ES3UserType_MOD_Buff_LayerCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_LayerCheck() : base(typeof(MOD.Buff_LayerCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_LayerCheck)obj;
			
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			// Value is written last. Order only affects the file layout, since reading looks each
			// property up by name.
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_LayerCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Example: a save holding IsSelf, BuffId and one extra key reads the first
						// two and skips the extra one. CompareType and Value keep their
						// constructor values.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_LayerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_LayerCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_LayerCheckArray() : base(typeof(MOD.Buff_LayerCheck[]), ES3UserType_MOD_Buff_LayerCheck.Instance)
		{
			Instance = this;
		}
	}
}
