/*
 * Saves and loads ActiveTransferMapOption objects through ES3 as named properties, and adds an
 * array type for arrays of them. WriteObject stores Active and then _baseKey. On load,
 * ReadObject<T>(reader) builds a fresh object and passes it to the fill overload. That overload
 * walks the property names present in the data and assigns each match. The array type reuses the
 * element serializer published in the static Instance.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Active", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hero_ActiveTransferMapOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_ActiveTransferMapOption() : base(typeof(GamePlayEvent.Hero.ActiveTransferMapOption))
		{
			// Publishes this serializer in the static field so that the array type below can hand
			// it over as its element serializer.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hero.ActiveTransferMapOption)obj;
			
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hero.ActiveTransferMapOption)obj;
			// The loop follows the order of the stored data, not the order used in WriteObject, so
			// stored properties may appear in any order.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// An unrecognised name has its value skipped, so data with extra
						// properties still loads. A field missing from the data keeps the value
						// the object already had.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hero.ActiveTransferMapOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_ActiveTransferMapOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element class's Instance at the moment of construction. If the element
		/// serializer has not been built yet, null is passed as the element type.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hero_ActiveTransferMapOptionArray() : base(typeof(GamePlayEvent.Hero.ActiveTransferMapOption[]), ES3UserType_GamePlayEvent_Hero_ActiveTransferMapOption.Instance)
		{
			Instance = this;
		}
	}
}
