/*
 * Saves and loads UlockNewRole objects through ES3, and adds an array type for arrays of them. The
 * only stored property is the _baseKey string. Reading goes through the names in the stored data,
 * sets _baseKey when it is present and skips all others. A fresh load builds the object with its
 * parameterless constructor and then fills it.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_UlockNewRole : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_UlockNewRole() : base(typeof(GamePlayEvent.Hall.UlockNewRole))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.UlockNewRole)obj;
			
			// _baseKey is the only field this serializer writes for a UlockNewRole.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.UlockNewRole)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Names other than _baseKey are skipped, so extra stored properties
						// neither fail the load nor change the object.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hall.UlockNewRole();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_UlockNewRoleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's static Instance when constructed. If that serializer is
		/// not yet built, null is passed as the element type.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_UlockNewRoleArray() : base(typeof(GamePlayEvent.Hall.UlockNewRole[]), ES3UserType_GamePlayEvent_Hall_UlockNewRole.Instance)
		{
			Instance = this;
		}
	}
}
