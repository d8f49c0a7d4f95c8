/*
 * Converts MOD.Buff_ClearDeathRoleImmediately to and from Easy Save 3 data through a single
 * SourceKey string, with a companion handler for arrays of the type.
 */
using UnityEngine;
using System;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey")]
	public class ES3UserType_MOD_Buff_ClearDeathRoleImmediately : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Stores this object as Instance on construction. The array handler reads that field, so a
		/// second construction would replace the value it sees.
		/// </summary>
		public ES3UserType_MOD_Buff_ClearDeathRoleImmediately() : base(typeof(MOD.Buff_ClearDeathRoleImmediately))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ClearDeathRoleImmediately)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ClearDeathRoleImmediately)obj;
			// Iterates over the names the reader finds in the saved object; if there are none, the
			// instance keeps every constructor value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Here reading creates the object itself, unlike the overload that fills an object the
			// caller passes in.
			var instance = new MOD.Buff_ClearDeathRoleImmediately();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ClearDeathRoleImmediatelyArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ClearDeathRoleImmediatelyArray() : base(typeof(MOD.Buff_ClearDeathRoleImmediately[]), ES3UserType_MOD_Buff_ClearDeathRoleImmediately.Instance)
		{
			Instance = this;
		}
	}
}
