/*
 * Saves and loads RoleSameroomCheck objects with Easy Save 3. WriteObject emits Targets, IsSame
 * and _key as named properties. ReadObject matches each stored name back to its field, so the
 * properties can be read in any order. A companion array type reuses the element serializer for
 * RoleSameroomCheck[].
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Targets", "IsSame", "_key"})]
	public class ES3UserType_RoleSameroomCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Publishes itself through the static Instance during construction. The array type below
		// reads that field, so it stays null until this constructor has run.
		public ES3UserType_RoleSameroomCheck() : base(typeof(RoleSameroomCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoleSameroomCheck)obj;
			
			writer.WriteProperty("Targets", instance.Targets, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TargetData>)));
			writer.WriteProperty("IsSame", instance.IsSame, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoleSameroomCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Targets":
						instance.Targets = reader.Read<System.Collections.Generic.List<GamePlayEvent.TargetData>>();
						break;
					case "IsSame":
						instance.IsSame = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown property names are skipped instead of failing, so data that holds an
					// extra field still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoleSameroomCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoleSameroomCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleSameroomCheckArray() : base(typeof(RoleSameroomCheck[]), ES3UserType_RoleSameroomCheck.Instance)
		{
			Instance = this;
		}
	}
}
