/*
 * Saves and loads GamePlayEvent.AddLibraryRoleOption objects for Easy Save 3 as two named values:
 * the integer Id and the _baseKey string. Reading assigns matched keys onto a given object. The
 * one-argument ReadObject creates a new option and fills it the same way.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_AddLibraryRoleOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_AddLibraryRoleOption() : base(typeof(GamePlayEvent.AddLibraryRoleOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.AddLibraryRoleOption)obj;
			// Id is written through the int serializer and read back as System.Int32, so both
			// sides agree on a 32-bit value.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.AddLibraryRoleOption)obj;
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip discards the value of any unrecognised key so the next key can be
						// read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.AddLibraryRoleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_AddLibraryRoleOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the option serializer's Instance as the element type, which is null unless the
		/// option serializer was constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_AddLibraryRoleOptionArray() : base(typeof(GamePlayEvent.AddLibraryRoleOption[]), ES3UserType_GamePlayEvent_AddLibraryRoleOption.Instance)
		{
			Instance = this;
		}
	}
}
