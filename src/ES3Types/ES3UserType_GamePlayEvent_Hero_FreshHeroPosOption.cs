/*
 * Saves and loads GamePlayEvent.Hero.FreshHeroPosOption objects for Easy Save 3 by writing each
 * field as a named property and reading it back by name. WriteObject emits five properties in a
 * fixed order. The instance-filling ReadObject goes through whatever properties the data holds and
 * assigns the matching field, so read order never has to match write order. The creating
 * ReadObject builds a fresh object and hands it to that filler. The array type below reuses this
 * type's static Instance as its element serializer.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "Set", "Pos", "IsLoacl", "Dir", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_FreshHeroPosOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The constructor stores itself in Instance. The array type and any other serializer that
		// names this one read that field, so this constructor must run first.
		public ES3UserType_GamePlayEvent_Hero_FreshHeroPosOption() : base(typeof(GamePlayEvent.Hero.FreshHeroPosOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.FreshHeroPosOption)obj;
			
			writer.WriteProperty("Set", instance.Set, ES3Type_enum.Instance);
			writer.WriteProperty("Pos", instance.Pos, ES3Type_Vector3.Instance);
			writer.WriteProperty("IsLoacl", instance.IsLoacl, ES3Type_bool.Instance);
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.FreshHeroPosOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Set":
						instance.Set = reader.Read<global::GamePlayEvent.Hero.FreshHeroPosOption.ESet>(ES3Type_enum.Instance);
						break;
					case "Pos":
						instance.Pos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "IsLoacl":
						instance.IsLoacl = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Dir":
						instance.Dir = reader.Read<global::ERoleDir>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.Hero.FreshHeroPosOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_FreshHeroPosOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_FreshHeroPosOptionArray() : base(typeof(global::GamePlayEvent.Hero.FreshHeroPosOption[]), ES3UserType_GamePlayEvent_Hero_FreshHeroPosOption.Instance)
		{
			Instance = this;
		}
	}
}
