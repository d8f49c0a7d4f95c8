/*
 * Writes and reads a PeripheralData (from the imported MOD namespace) as twenty named Easy Save 3
 * properties. Fifteen are ints covering attribute and skill points, limits and costs. One is a
 * RoleTraitConfig, one a list of MythicalItemProjectionData, and three are
 * CheckSelectOperationData values. WriteObject emits them in the attribute's order, while
 * ReadObject matches each saved name in any order and skips unknown ones. The array wrapper
 * depends on this class having been constructed so its Instance is set.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;
using MOD;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps the class through Unity's code stripping. The property list must match both
	/// the writes and the switch cases below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"AttrElementPoint","OriginalAttrPoint","AttrMinPoint","AttrMaxPoint","AttrPoint","SkillElementPoint","OriginalSkillPoint","SkillMinPoint","SkillPoint","AtLeastSkillPoint","NormalSkillMaxPoint","GoodAtSkillMaxPoint","RestructureCost","RecoverCost","AddRoleCost","TraitConfig","ProjectionDatas","ShopCheckSelect","BattleOverCheckSelect","MoveTagCheckSelect"})]
	public class ES3UserType_MOD_PeripheralData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The handled type is PeripheralData itself, and Instance is published here for the array
		// type and any other serializer that refers to it.
		public ES3UserType_MOD_PeripheralData() : base(typeof(PeripheralData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (PeripheralData)obj;
			
			// All fifteen point and cost fields use the same built-in int serializer, so each is
			// stored as a plain 32-bit value.
			writer.WriteProperty("AttrElementPoint", instance.AttrElementPoint, ES3Type_int.Instance);
			writer.WriteProperty("OriginalAttrPoint", instance.OriginalAttrPoint, ES3Type_int.Instance);
			writer.WriteProperty("AttrMinPoint", instance.AttrMinPoint, ES3Type_int.Instance);
			writer.WriteProperty("AttrMaxPoint", instance.AttrMaxPoint, ES3Type_int.Instance);
			writer.WriteProperty("AttrPoint", instance.AttrPoint, ES3Type_int.Instance);
			writer.WriteProperty("SkillElementPoint", instance.SkillElementPoint, ES3Type_int.Instance);
			writer.WriteProperty("OriginalSkillPoint", instance.OriginalSkillPoint, ES3Type_int.Instance);
			writer.WriteProperty("SkillMinPoint", instance.SkillMinPoint, ES3Type_int.Instance);
			writer.WriteProperty("SkillPoint", instance.SkillPoint, ES3Type_int.Instance);
			writer.WriteProperty("AtLeastSkillPoint", instance.AtLeastSkillPoint, ES3Type_int.Instance);
			writer.WriteProperty("NormalSkillMaxPoint", instance.NormalSkillMaxPoint, ES3Type_int.Instance);
			writer.WriteProperty("GoodAtSkillMaxPoint", instance.GoodAtSkillMaxPoint, ES3Type_int.Instance);
			writer.WriteProperty("RestructureCost", instance.RestructureCost, ES3Type_int.Instance);
			writer.WriteProperty("RecoverCost", instance.RecoverCost, ES3Type_int.Instance);
			writer.WriteProperty("AddRoleCost", instance.AddRoleCost, ES3Type_int.Instance);
			// The trait configuration uses ES3UserType_MOD_RoleTraitConfig.Instance, which must
			// already exist when this runs.
			writer.WriteProperty("TraitConfig", instance.TraitConfig, ES3UserType_MOD_RoleTraitConfig.Instance);
			// The projection list's serializer is resolved from the type manager by its closed
			// generic type.
			writer.WriteProperty("ProjectionDatas", instance.ProjectionDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MythicalItemProjectionData>)));
			// The shop, battle-over and move-tag selections share one CheckSelectOperationData
			// serializer, so all three use the same layout.
			writer.WriteProperty("ShopCheckSelect", instance.ShopCheckSelect, ES3UserType_CheckSelectOperationData.Instance);
			writer.WriteProperty("BattleOverCheckSelect", instance.BattleOverCheckSelect, ES3UserType_CheckSelectOperationData.Instance);
			writer.WriteProperty("MoveTagCheckSelect", instance.MoveTagCheckSelect, ES3UserType_CheckSelectOperationData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (PeripheralData)obj;
			// Each saved name is handled once as it is met. A name that appears more than once
			// would simply overwrite the field with the later value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Values are assigned as read, with no check among the minimum, maximum and
					// current fields. For example, a save holding AttrMinPoint 5 and AttrMaxPoint
					// 3 loads exactly so.
					case "AttrElementPoint":
						instance.AttrElementPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "OriginalAttrPoint":
						instance.OriginalAttrPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AttrMinPoint":
						instance.AttrMinPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AttrMaxPoint":
						instance.AttrMaxPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AttrPoint":
						instance.AttrPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SkillElementPoint":
						instance.SkillElementPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "OriginalSkillPoint":
						instance.OriginalSkillPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SkillMinPoint":
						instance.SkillMinPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SkillPoint":
						instance.SkillPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AtLeastSkillPoint":
						instance.AtLeastSkillPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NormalSkillMaxPoint":
						instance.NormalSkillMaxPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "GoodAtSkillMaxPoint":
						instance.GoodAtSkillMaxPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RestructureCost":
						instance.RestructureCost = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RecoverCost":
						instance.RecoverCost = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AddRoleCost":
						instance.AddRoleCost = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TraitConfig":	
						// Reads the nested RoleTraitConfig with the same serializer used for
						// writing, so both sides agree on its layout.
						instance.TraitConfig = reader.Read<RoleTraitConfig>(ES3UserType_MOD_RoleTraitConfig.Instance);
						break;
					case "ProjectionDatas":
						// No serializer argument; the reader resolves
						// List<MythicalItemProjectionData> from the generic argument.
						instance.ProjectionDatas = reader.Read<System.Collections.Generic.List<MythicalItemProjectionData>>();
						break;
					case "ShopCheckSelect":	
						instance.ShopCheckSelect = reader.Read<CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
						break;
					case "BattleOverCheckSelect":	
						instance.BattleOverCheckSelect = reader.Read<CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
						break;
					case "MoveTagCheckSelect":	
						instance.MoveTagCheckSelect = reader.Read<CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
						break;
					default:
						// Skipping unknown names keeps the reader aligned with the next property
						// and leaves the object's existing fields unchanged.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is built with the parameterless constructor, so properties missing from
			// the data keep its defaults.
			var instance = new PeripheralData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_PeripheralDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_PeripheralData.Instance at construction time; null is passed if
		/// the element type is not yet built.
		/// </summary>
		public ES3UserType_MOD_PeripheralDataArray() : base(typeof(PeripheralData[]), ES3UserType_MOD_PeripheralData.Instance)
		{
			Instance = this;
		}
	}
}
