/*
 * Saves and loads GameObjectCheck objects for Easy Save 3 as four named values: three strings and
 * an enum. Reading fills a given object key by key. The one-argument ReadObject first creates a
 * new GameObjectCheck and then passes it to the other overload.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"NodeKey", "NpcKey", "Type", "_key"})]
	public class ES3UserType_GameObjectCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameObjectCheck() : base(typeof(GameObjectCheck))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameObjectCheck)obj;
			writer.WriteProperty("NodeKey", instance.NodeKey, ES3Type_string.Instance);
			writer.WriteProperty("NpcKey", instance.NpcKey, ES3Type_string.Instance);
			// The enum goes through the shared enum serializer. On read, the EType generic
			// argument tells that serializer which enum to produce.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameObjectCheck)obj;
			foreach(string key in reader.Properties)
			{
				// C# string switches compare exactly, so a key must match the written name,
				// including case (for example _key), or it falls through to Skip.
				switch(key)
				{
					
					case "NodeKey":
						instance.NodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NpcKey":
						instance.NpcKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<GameObjectCheck.EType>(ES3Type_enum.Instance);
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

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields whose keys are absent from the data keep the values that new
			// GameObjectCheck() gave them.
			var instance = new GameObjectCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GameObjectCheckArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_GameObjectCheckArray() : base(typeof(GameObjectCheck[]), ES3UserType_GameObjectCheck.Instance)
		{
			Instance = this;
		}
	}
}
