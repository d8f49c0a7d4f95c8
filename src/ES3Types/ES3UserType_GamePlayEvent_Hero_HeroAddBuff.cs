/*
 * Converts GamePlayEvent.Hero.HeroAddBuff to and from Easy Save 3 data as six named properties.
 * Scalars and the string key use the library's built-in serializers, and Target_Role uses the
 * TargetData serializer. The Buffs list is handled by whatever serializer the type manager returns
 * for List<int>. ReadObject(reader, obj) fills an existing object by matching names, and
 * ReadObject<T>(reader) wraps it to produce a new one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "Target_Role", "IncludeTeammates", "BuffId", "Buffs", "IsRemove", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_HeroAddBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hero_HeroAddBuff() : base(typeof(GamePlayEvent.Hero.HeroAddBuff))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.HeroAddBuff)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IncludeTeammates", instance.IncludeTeammates, ES3Type_bool.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			// The List<int> serializer is looked up from ES3TypeMgr on every write instead of
			// being held in a static field.
			writer.WriteProperty("Buffs", instance.Buffs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.HeroAddBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<global::GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IncludeTeammates":
						instance.IncludeTeammates = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Buffs":
						// No serializer is passed here, so the reader picks the one for List<int>
						// itself, while the write side looks it up explicitly.
						instance.Buffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip moves past the value of an unmatched name so the next iteration
						// starts at the following property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.Hero.HeroAddBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_HeroAddBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_HeroAddBuffArray() : base(typeof(global::GamePlayEvent.Hero.HeroAddBuff[]), ES3UserType_GamePlayEvent_Hero_HeroAddBuff.Instance)
		{
			Instance = this;
		}
	}
}
