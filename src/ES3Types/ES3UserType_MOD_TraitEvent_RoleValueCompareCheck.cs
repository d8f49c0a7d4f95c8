/*
 * Saves and loads MOD.TraitEvent.RoleValueCompareCheck for Easy Save 3 by writing its eleven
 * fields as named properties and reading them back by name. The constructor stores itself in a
 * static field so other serializers can reach it. WriteObject emits every field through the enum,
 * bool or int serializer. The one-argument ReadObject builds a fresh object and passes it to the
 * two-argument ReadObject, which fills it from whatever properties the stream holds.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class, and the properties
	/// attribute lists the members it handles.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckType1", "Attr1", "ExtraAttr1", "Skill1", "CompareWithCustomValue", "CheckType2", "Attr2", "ExtraAttr2", "Skill2", "Type", "CustomCompareValue")]
	public class ES3UserType_MOD_TraitEvent_RoleValueCompareCheck : ES3ObjectType
	{
		/// <summary>
		/// Stays null until the constructor runs, and then holds the most recently constructed
		/// instance.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RoleValueCompareCheck() : base(typeof(MOD.TraitEvent.RoleValueCompareCheck))
		{
			Instance = this;
			priority = 1;
		}
		
		/// <summary>
		/// Reading matches properties by name, so this write order does not have to line up with
		/// the switch below. All eight enum fields share the generic enum serializer.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RoleValueCompareCheck)obj;
			
			writer.WriteProperty("CheckType1", instance.CheckType1, ES3Type_enum.Instance);
			writer.WriteProperty("Attr1", instance.Attr1, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr1", instance.ExtraAttr1, ES3Type_enum.Instance);
			writer.WriteProperty("Skill1", instance.Skill1, ES3Type_enum.Instance);
			writer.WriteProperty("CompareWithCustomValue", instance.CompareWithCustomValue, ES3Type_bool.Instance);
			writer.WriteProperty("CheckType2", instance.CheckType2, ES3Type_enum.Instance);
			writer.WriteProperty("Attr2", instance.Attr2, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr2", instance.ExtraAttr2, ES3Type_enum.Instance);
			writer.WriteProperty("Skill2", instance.Skill2, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("CustomCompareValue", instance.CustomCompareValue, ES3Type_int.Instance);
		}

		/// <summary>
		/// Each property name in the stream selects one field, which is read with its concrete enum
		/// type so the stored value becomes the right enum again. Fields the stream lacks keep
		/// their current value. For example, a save holding only Type and CustomCompareValue leaves
		/// CheckType1 through Skill2 as the constructor set them.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RoleValueCompareCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckType1":
						instance.CheckType1 = reader.Read<EDiceValueType>(ES3Type_enum.Instance);
						break;
					case "Attr1":
						instance.Attr1 = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr1":
						instance.ExtraAttr1 = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill1":
						instance.Skill1 = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CompareWithCustomValue":
						instance.CompareWithCustomValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckType2":
						instance.CheckType2 = reader.Read<EDiceValueType>(ES3Type_enum.Instance);
						break;
					case "Attr2":
						instance.Attr2 = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr2":
						instance.ExtraAttr2 = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill2":
						instance.Skill2 = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CustomCompareValue":
						instance.CustomCompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// An unrecognised property is skipped so the reader moves on to the next name
					// instead of misreading its value as a field.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// The parameterless constructor supplies the defaults for any property the stream does not
		/// contain, and the overload above then overwrites the rest.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RoleValueCompareCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
