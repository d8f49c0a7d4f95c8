/*
 * Lets Easy Save 3 store and load Check.NPC.AlertStateCheck and arrays of it, saving only its
 * nested Type enum and the _key string. Reads match entries by key name, so the stream may list
 * them in any order.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Type", "_key")]
	public class ES3UserType_Check_NPC_AlertStateCheck : ES3ObjectType
	{
		/// <summary>
		/// Assigned in the constructor and then used by the array serializer below.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_Check_NPC_AlertStateCheck() : base(typeof(Check.NPC.AlertStateCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.AlertStateCheck)obj;
			
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.AlertStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Type":
						// The generic enum serializer is told the concrete type through the Read
						// type argument.
						instance.Type = reader.Read<Check.NPC.AlertStateCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Other keys are skipped, and fields without a stored entry stay at their
					// defaults.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.NPC.AlertStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_NPC_AlertStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_AlertStateCheckArray() : base(typeof(Check.NPC.AlertStateCheck[]), ES3UserType_Check_NPC_AlertStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
