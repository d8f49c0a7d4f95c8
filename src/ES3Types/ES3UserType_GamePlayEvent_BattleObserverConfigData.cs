/*
 * Saves and loads GamePlayEvent.BattleObserverConfigData objects for Easy Save 3. WriteObject
 * stores two flags, a nested TargetData record, a PrefabResoureReference record, a position index
 * and an ERoleDir direction under fixed keys. Reading assigns those keys back onto a given object,
 * or onto a new one made by the one-argument ReadObject. Unlike the GamePlayEvent option
 * serializers, this one has no _baseKey key.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"UseCurNpc", "TargetData", "ModelRes", "ObserverPosIndex", "Dir", "InvisibleOnCreate"})]
	public class ES3UserType_GamePlayEvent_BattleObserverConfigData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_BattleObserverConfigData() : base(typeof(GamePlayEvent.BattleObserverConfigData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.BattleObserverConfigData)obj;
			writer.WriteProperty("UseCurNpc", instance.UseCurNpc, ES3Type_bool.Instance);
			// TargetData and ModelRes are nested records, written by value through the static
			// Instance fields of their own serializers.
			writer.WriteProperty("TargetData", instance.TargetData, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("ModelRes", instance.ModelRes, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("ObserverPosIndex", instance.ObserverPosIndex, ES3Type_int.Instance);
			// Dir is written by the generic enum serializer. On read, the ERoleDir type argument
			// picks the enum type.
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("InvisibleOnCreate", instance.InvisibleOnCreate, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.BattleObserverConfigData)obj;
			foreach(string key in reader.Properties)
			{
				// Each case reads one value and breaks. Keys not listed are consumed by Skip so
				// the loop stays in step.
				switch(key)
				{
					
					case "UseCurNpc":
						instance.UseCurNpc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetData":
						instance.TargetData = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "ModelRes":
						instance.ModelRes = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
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
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Keys missing from the data leave the new object's constructor defaults in place.
			var instance = new GamePlayEvent.BattleObserverConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_BattleObserverConfigDataArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_BattleObserverConfigDataArray() : base(typeof(GamePlayEvent.BattleObserverConfigData[]), ES3UserType_GamePlayEvent_BattleObserverConfigData.Instance)
		{
			Instance = this;
		}
	}
}
