/*
 * Gives Easy Save 3 a serializer for BattleSkillEvent.CreateShowModelOption and for arrays of it.
 * Eleven fields are written one after another as named properties: flags, a nested TargetData, a
 * prefab reference, a character id, an observer position index and a direction enum. ReadObject
 * loops over the names found in the data and assigns each one that matches, so any order works and
 * unknown names are skipped. For example, data holding only IsHero and CharacterId sets those two
 * fields and leaves the other nine as the constructor set them.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"UseCurNpc","TargetData","ModelRes","IsSelf","IsHero","CharacterId","UseBattleObserverPos","ObserverPosIndex","Dir","InvisibleOnCreate","IsRemove"})]
	public class ES3UserType_BattleSkillEvent_CreateShowModelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_CreateShowModelOption():base(typeof(BattleSkillEvent.CreateShowModelOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.CreateShowModelOption)obj;
			
			writer.WriteProperty("UseCurNpc", instance.UseCurNpc, ES3Type_bool.Instance);
			// TargetData and ModelRes are written by the shared Instance of their own user types,
			// which nests their properties inside this object.
			writer.WriteProperty("TargetData", instance.TargetData, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("ModelRes", instance.ModelRes, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			writer.WriteProperty("UseBattleObserverPos", instance.UseBattleObserverPos, ES3Type_bool.Instance);
			writer.WriteProperty("ObserverPosIndex", instance.ObserverPosIndex, ES3Type_int.Instance);
			// Dir is written through the generic enum serializer and read back as ERoleDir.
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("InvisibleOnCreate", instance.InvisibleOnCreate, ES3Type_bool.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.CreateShowModelOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UseCurNpc":
						instance.UseCurNpc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetData":
						instance.TargetData = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "ModelRes":
						// The prefab reference is restored by its own user type rather than by a
						// built-in serializer.
						instance.ModelRes = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsHero":
						instance.IsHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UseBattleObserverPos":
						instance.UseBattleObserverPos = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ObserverPosIndex":
						instance.ObserverPosIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Dir":
						instance.Dir = reader.Read<ERoleDir>(ES3Type_enum.Instance);
						break;
					case "InvisibleOnCreate":
						instance.InvisibleOnCreate = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Skip consumes the value of an unrecognised property so the next name can
						// be read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The eleven fields are filled on a newly constructed option, and nothing from a
			// previous load is reused.
			var instance = new BattleSkillEvent.CreateShowModelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_CreateShowModelOptionArray : ES3ArrayType
	{
		/// <summary>
		/// Set once this array type is built, so code that reads it earlier sees null.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_CreateShowModelOptionArray() : base(typeof(BattleSkillEvent.CreateShowModelOption[]), ES3UserType_BattleSkillEvent_CreateShowModelOption.Instance)
		{
			Instance = this;
		}
	}
}
