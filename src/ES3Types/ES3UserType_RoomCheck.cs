/*
 * Serializes RoomCheck with Easy Save 3 under six property names: a single RoomKey, the IsMuti
 * flag, a RoomKeys list of strings, the Type enum, NpcKey and _key. ReadObject restores each field
 * it finds by name and skips any other, so the order of properties in the data does not matter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"RoomKey", "IsMuti", "RoomKeys", "Type", "NpcKey", "_key"})]
	public class ES3UserType_RoomCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoomCheck() : base(typeof(RoomCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoomCheck)obj;
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// RoomKey, IsMuti and RoomKeys are each written on their own. The serializer does not
			// choose between the single key and the list.
			writer.WriteProperty("IsMuti", instance.IsMuti, ES3Type_bool.Instance);
			// RoomKeys uses a serializer looked up for List<string> on each write, while the read
			// lets the reader find it from the generic argument.
			writer.WriteProperty("RoomKeys", instance.RoomKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("NpcKey", instance.NpcKey, ES3Type_string.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoomCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsMuti":
						instance.IsMuti = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoomKeys":
						instance.RoomKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Type":
						instance.Type = reader.Read<RoomCheck.EType>(ES3Type_enum.Instance);
						break;
					case "NpcKey":
						instance.NpcKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Fills a new RoomCheck in place. If the data has no RoomKeys entry, the list stays as the
		// constructor set it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoomCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoomCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoomCheckArray() : base(typeof(RoomCheck[]), ES3UserType_RoomCheck.Instance)
		{
			Instance = this;
		}
	}
}
