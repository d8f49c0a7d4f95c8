/*
 * Maps RoomBranchCheck to Easy Save 3 data as RoomKey, BranchIndex, IsExit and _key, and reads
 * them back by name. Each field uses a built-in serializer (string, int or bool), so this class
 * depends on no other user type.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"RoomKey", "BranchIndex", "IsExit", "_key"})]
	public class ES3UserType_RoomBranchCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoomBranchCheck() : base(typeof(RoomBranchCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoomBranchCheck)obj;
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("BranchIndex", instance.BranchIndex, ES3Type_int.Instance);
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		// Walks the property names in the data and assigns the matching fields. Data holding only
		// RoomKey and IsExit sets those two, while BranchIndex and _key keep their current values.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoomBranchCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BranchIndex":
						instance.BranchIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip passes over the value of an unmatched name so later properties are
						// still read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoomBranchCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoomBranchCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_RoomBranchCheck.Instance at construction, so the element serializer
		/// must be built first.
		/// </summary>
		public ES3UserType_RoomBranchCheckArray() : base(typeof(RoomBranchCheck[]), ES3UserType_RoomBranchCheck.Instance)
		{
			Instance = this;
		}
	}
}
