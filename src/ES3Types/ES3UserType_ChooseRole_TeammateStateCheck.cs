using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// Easy Save type for ChooseRole_TeammateStateCheck. Id and the inherited key are persisted.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Id", "_baseKey"})]
	public class ES3UserType_ChooseRole_TeammateStateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		// Instance is set for use by the array type.
		public ES3UserType_ChooseRole_TeammateStateCheck() : base(typeof(global::ChooseRole_TeammateStateCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ChooseRole_TeammateStateCheck)obj;
			
			// Id and the key are the only values written. Everything else comes from construction
			// on load.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ChooseRole_TeammateStateCheck)obj;
			// Only Id and the key are recognised. An absent one keeps its default.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						// Other keys are skipped, not treated as errors.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ChooseRole_TeammateStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ChooseRole_TeammateStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ChooseRole_TeammateStateCheckArray() : base(typeof(global::ChooseRole_TeammateStateCheck[]), ES3UserType_ChooseRole_TeammateStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
