/*
 * Saves and loads ForceHeroMoveOption objects through ES3, and adds an array type for arrays of
 * them. Five properties are written: two bools, a Vector3 position, an ETriggerAuthority enum and
 * the _baseKey string. Each uses a built-in ES3 serializer. On load, properties are matched by
 * name in whatever order the data stores them. Unknown names are skipped, and fields the data
 * lacks keep the values the new object was constructed with.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"IsMoveTriggerElement", "IsLocal", "Pos", "TriggerAuth", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hero_ForceHeroMoveOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_ForceHeroMoveOption() : base(typeof(GamePlayEvent.Hero.ForceHeroMoveOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hero.ForceHeroMoveOption)obj;
			
			writer.WriteProperty("IsMoveTriggerElement", instance.IsMoveTriggerElement, ES3Type_bool.Instance);
			writer.WriteProperty("IsLocal", instance.IsLocal, ES3Type_bool.Instance);
			writer.WriteProperty("Pos", instance.Pos, ES3Type_Vector3.Instance);
			// The enum is written through the generic ES3 enum serializer rather than a type made
			// for ETriggerAuthority.
			writer.WriteProperty("TriggerAuth", instance.TriggerAuth, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hero.ForceHeroMoveOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsMoveTriggerElement":
						instance.IsMoveTriggerElement = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsLocal":
						instance.IsLocal = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Pos":
						instance.Pos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "TriggerAuth":
						// The target enum type comes from the generic argument ETriggerAuthority,
						// which is passed alongside the shared enum serializer.
						instance.TriggerAuth = reader.Read<ETriggerAuthority>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// For example, stored data holding IsLocal, OldFlag and Pos sets IsLocal
						// and Pos, and skips OldFlag. IsMoveTriggerElement, TriggerAuth and
						// _baseKey are left untouched.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hero.ForceHeroMoveOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_ForceHeroMoveOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read when this array type is constructed, so the
		/// element serializer must be created before it.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hero_ForceHeroMoveOptionArray() : base(typeof(GamePlayEvent.Hero.ForceHeroMoveOption[]), ES3UserType_GamePlayEvent_Hero_ForceHeroMoveOption.Instance)
		{
			Instance = this;
		}
	}
}
