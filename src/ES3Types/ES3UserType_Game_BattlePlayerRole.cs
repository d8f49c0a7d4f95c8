/*
 * Converts Game.BattlePlayerRole to and from ES3 data using four properties: the nested RoleData,
 * the ReorganizeItemCount integer, and the IsHero and SkipBattleAction flags. The constructor
 * stores itself in Instance, which the array type reads. Loading creates a new BattlePlayerRole
 * and fills it by property name.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	/// <summary>
	/// PositionInBattle's backing field is listed in the attribute but is neither written nor
	/// matched on read, so on load it keeps whatever the new object is constructed with.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Data", "ReorganizeItemCount", "IsHero", "SkipBattleAction", "<PositionInBattle>k__BackingField"})]
	public class ES3UserType_Game_BattlePlayerRole : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_BattlePlayerRole() : base(typeof(Game.BattlePlayerRole))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.BattlePlayerRole)obj;
			
			writer.WriteProperty("Data", instance.Data, ES3UserType_RoleData.Instance);
			writer.WriteProperty("ReorganizeItemCount", instance.ReorganizeItemCount, ES3Type_int.Instance);
			writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
			writer.WriteProperty("SkipBattleAction", instance.SkipBattleAction, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.BattlePlayerRole)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<RoleData>(ES3UserType_RoleData.Instance);
						break;
					case "ReorganizeItemCount":
						instance.ReorganizeItemCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsHero":
						instance.IsHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SkipBattleAction":
						instance.SkipBattleAction = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.BattlePlayerRole();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_BattlePlayerRoleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_Game_BattlePlayerRole.Instance at this moment. Constructing this array
		/// type first would hand the base a null element type.
		/// </summary>
		public ES3UserType_Game_BattlePlayerRoleArray() : base(typeof(Game.BattlePlayerRole[]), ES3UserType_Game_BattlePlayerRole.Instance)
		{
			Instance = this;
		}
	}
}
