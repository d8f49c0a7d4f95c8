/*
 * Easy Save 3 serializer for Check.NPC.TransferMapStateCheck and its arrays. _key is its only
 * stored value.
 */
using Check;
using Check.NPC;
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"_key"})]
	public class ES3UserType_Check_NPC_TransferMapStateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_TransferMapStateCheck() : base(typeof(Check.NPC.TransferMapStateCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.TransferMapStateCheck)obj;
			
			// Only _key is written, so every other field of a loaded object comes from its
			// constructor.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.TransferMapStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Any stored name other than _key is skipped, so an empty property set yields
					// a default-constructed object.
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.NPC.TransferMapStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_Check_NPC_TransferMapStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_TransferMapStateCheckArray() : base(typeof(Check.NPC.TransferMapStateCheck[]), ES3UserType_Check_NPC_TransferMapStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
