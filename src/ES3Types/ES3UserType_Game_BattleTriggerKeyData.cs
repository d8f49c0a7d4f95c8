/*
 * Converts Game.BattleTriggerKeyData to and from ES3 data as a list of BaseBranchCheck objects
 * followed by a Key string, and creates a fresh instance on load. Checks is written with the type
 * manager's ES3 type for List<BaseBranchCheck>. The read side lets the reader choose the list type
 * from its type argument.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Checks", "Key"})]
	public class ES3UserType_Game_BattleTriggerKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_BattleTriggerKeyData() : base(typeof(Game.BattleTriggerKeyData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.BattleTriggerKeyData)obj;
			
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.BattleTriggerKeyData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Checks":
						// Assigns the list that was read, replacing any list already on the
						// instance rather than merging into it.
						instance.Checks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.BattleTriggerKeyData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_BattleTriggerKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_BattleTriggerKeyDataArray() : base(typeof(Game.BattleTriggerKeyData[]), ES3UserType_Game_BattleTriggerKeyData.Instance)
		{
			Instance = this;
		}
	}
}
