/*
 * Converts MOD.Buff_AddMarkRoleByCharacterIdOption objects to and from Easy Save data using two
 * named properties: an int list of character ids and a string source key. The one-argument
 * ReadObject creates the object and passes it to the overload that fills fields by property name.
 * The array type serializes arrays of these objects through this type's Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "CharacterIds", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddMarkRoleByCharacterIdOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddMarkRoleByCharacterIdOption() : base(typeof(MOD.Buff_AddMarkRoleByCharacterIdOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddMarkRoleByCharacterIdOption)obj;
			
			// The list serializer is looked up from ES3TypeMgr on every write, while the matching
			// read lets the reader resolve the list type from its generic argument.
			writer.WriteProperty("CharacterIds", instance.CharacterIds, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddMarkRoleByCharacterIdOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CharacterIds":
						instance.CharacterIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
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
			var instance = new MOD.Buff_AddMarkRoleByCharacterIdOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddMarkRoleByCharacterIdOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddMarkRoleByCharacterIdOptionArray() : base(typeof(MOD.Buff_AddMarkRoleByCharacterIdOption[]), ES3UserType_MOD_Buff_AddMarkRoleByCharacterIdOption.Instance)
		{
			Instance = this;
		}
	}
}
