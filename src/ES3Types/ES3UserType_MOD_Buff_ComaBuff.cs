/*
 * Lets Easy Save 3 persist MOD.Buff_ComaBuff through its SourceKey string alone and recreate it on
 * load. A second class covers arrays.
 */
using UnityEngine;
using System;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey")]
	public class ES3UserType_MOD_Buff_ComaBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ComaBuff() : base(typeof(MOD.Buff_ComaBuff))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ComaBuff)obj;
			
			// The name written here must equal the case label in ReadObject, or loading skips the
			// value.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ComaBuff)obj;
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
			// A parameterless constructor is required, since loading creates the object before any
			// property is read.
			var instance = new MOD.Buff_ComaBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ComaBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_Buff_ComaBuff to be created beforehand, so that its Instance is
		/// not null.
		/// </summary>
		public ES3UserType_MOD_Buff_ComaBuffArray() : base(typeof(MOD.Buff_ComaBuff[]), ES3UserType_MOD_Buff_ComaBuff.Instance)
		{
			Instance = this;
		}
	}
}
