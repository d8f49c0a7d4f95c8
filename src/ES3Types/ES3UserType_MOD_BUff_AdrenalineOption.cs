/*
 * Saves and loads MOD.BUff_AdrenalineOption objects for Easy Save as three named properties: two
 * enum lists and a string. WriteObject writes all three properties. The two-argument ReadObject
 * fills an existing object by matching property names. The one-argument ReadObject creates a new
 * object and passes it to that overload. The array type reuses this type's static Instance, so
 * this type must be constructed first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "ExceptAttrs", "ExceptSkills", "SourceKey" })]
	public class ES3UserType_MOD_BUff_AdrenalineOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The constructor publishes itself in the static Instance, which the array type below
		// reads when it is built.
		public ES3UserType_MOD_BUff_AdrenalineOption() : base(typeof(MOD.BUff_AdrenalineOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.BUff_AdrenalineOption)obj;
			
			writer.WriteProperty("ExceptAttrs", instance.ExceptAttrs, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EHeroAttribute>)));
			writer.WriteProperty("ExceptSkills", instance.ExceptSkills, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.EExploreSkill>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.BUff_AdrenalineOption)obj;
            // Properties are matched by name, so their order in the stream does not matter; a name
            // missing from the stream leaves that field at its constructor default.
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ExceptAttrs":
						instance.ExceptAttrs = reader.Read<System.Collections.Generic.List<EHeroAttribute>>();
						break;
					case "ExceptSkills":
						instance.ExceptSkills = reader.Read<System.Collections.Generic.List<GamePlayEvent.EExploreSkill>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// An unknown name, such as a field renamed since the data was saved, is
					// skipped so the rest of the object still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BUff_AdrenalineOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BUff_AdrenalineOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BUff_AdrenalineOptionArray() : base(typeof(MOD.BUff_AdrenalineOption[]), ES3UserType_MOD_BUff_AdrenalineOption.Instance)
		{
			Instance = this;
		}
	}
}
