/*
 * Saves and loads MOD.Item_AddBuffOption with Easy Save as five properties: BuffList as a list of
 * ints, the flags AddToHero, AddToSource and AddToAttackTarget, and SourceKey. The three flags are
 * independent bools, each written and read separately. The creating ReadObject builds a new option
 * and delegates to the name-matching filler.
 */
using ES3Internal;
using System;
using System.Collections.Generic;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"BuffList", "AddToHero", "AddToSource", "AddToAttackTarget", "SourceKey"})]
	public class ES3UserType_MOD_Item_AddBuffOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddBuffOption() : base(typeof(MOD.Item_AddBuffOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AddBuffOption)obj;

			// The List<Int32> handler is looked up from ES3TypeMgr on each write instead of being
			// referenced through a static Instance.
			writer.WriteProperty("BuffList", instance.BuffList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("AddToHero", instance.AddToHero, ES3Type_bool.Instance);
			writer.WriteProperty("AddToSource", instance.AddToSource, ES3Type_bool.Instance);
			writer.WriteProperty("AddToAttackTarget", instance.AddToAttackTarget, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AddBuffOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffList":
						// The list is read by generic type, with no handler passed, and replaces
						// whatever list the field held.
						instance.BuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "AddToHero":
						instance.AddToHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddToSource":
						instance.AddToSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddToAttackTarget":
						instance.AddToAttackTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipped names keep the reader in step, so fields after an unknown one are
					// still read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AddBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
