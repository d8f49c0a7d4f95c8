/*
 * Converts Game.BattleNpcRole to and from ES3 data. It writes three NPC fields (IsHeroNpc,
 * IsPartner, RoleLibraryKey) first, then the same Data, ReorganizeItemCount, IsHero and
 * SkipBattleAction fields that the player and battle role types write. Loading builds a new
 * BattleNpcRole and fills it by property name, so missing properties keep their constructed
 * values.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	/// <summary>
	/// The attribute also names the PositionInBattle backing field. WriteObject does not emit it
	/// and ReadObject has no case for it, so a value stored under that name is skipped on load.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsHeroNpc", "IsPartner", "RoleLibraryKey", "Data", "ReorganizeItemCount", "IsHero", "SkipBattleAction", "<PositionInBattle>k__BackingField"})]
	public class ES3UserType_Game_BattleNpcRole : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_BattleNpcRole() : base(typeof(Game.BattleNpcRole))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.BattleNpcRole)obj;
			
			writer.WriteProperty("IsHeroNpc", instance.IsHeroNpc, ES3Type_bool.Instance);
			writer.WriteProperty("IsPartner", instance.IsPartner, ES3Type_bool.Instance);
			writer.WriteProperty("RoleLibraryKey", instance.RoleLibraryKey, ES3Type_string.Instance);
			// Data is nested through ES3UserType_RoleData, so the fields saved for RoleData are
			// decided by that type, not here.
			writer.WriteProperty("Data", instance.Data, ES3UserType_RoleData.Instance);
			writer.WriteProperty("ReorganizeItemCount", instance.ReorganizeItemCount, ES3Type_int.Instance);
			writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
			writer.WriteProperty("SkipBattleAction", instance.SkipBattleAction, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.BattleNpcRole)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsHeroNpc":
						instance.IsHeroNpc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsPartner":
						instance.IsPartner = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoleLibraryKey":
						instance.RoleLibraryKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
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
						// Skip consumes the value of any unmatched name so that the next pass of
						// the loop reads the following property name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.BattleNpcRole();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_BattleNpcRoleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_BattleNpcRoleArray() : base(typeof(Game.BattleNpcRole[]), ES3UserType_Game_BattleNpcRole.Instance)
		{
			Instance = this;
		}
	}
}
