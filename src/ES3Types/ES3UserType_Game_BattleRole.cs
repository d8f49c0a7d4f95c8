/*
 * Converts Game.BattleRole to and from ES3 data, using the same four properties in the same order
 * as the player role type: RoleData, ReorganizeItemCount, IsHero and SkipBattleAction. Reads match
 * by name, so data whose properties come in another order, or that includes extra names, still
 * loads, with the extras skipped.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Data", "ReorganizeItemCount", "IsHero", "SkipBattleAction", "<PositionInBattle>k__BackingField"})]
	public class ES3UserType_Game_BattleRole : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_BattleRole() : base(typeof(Game.BattleRole))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.BattleRole)obj;
			
			writer.WriteProperty("Data", instance.Data, ES3UserType_RoleData.Instance);
			writer.WriteProperty("ReorganizeItemCount", instance.ReorganizeItemCount, ES3Type_int.Instance);
			writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
			writer.WriteProperty("SkipBattleAction", instance.SkipBattleAction, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.BattleRole)obj;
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

		// Creates the target with the parameterless constructor and hands it to the filling
		// overload, so fields absent from the data keep their constructor defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.BattleRole();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_BattleRoleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on ES3UserType_Game_BattleRole having been constructed already, because its
		/// Instance is read here and stored as the element type.
		/// </summary>
		public ES3UserType_Game_BattleRoleArray() : base(typeof(Game.BattleRole[]), ES3UserType_Game_BattleRole.Instance)
		{
			Instance = this;
		}
	}
}
