/*
 * Serializes a damage option for Easy Save 3. The nested damage record is handed to its own
 * serializer, while the ratio and the target enum go through the built-in float and enum
 * serializers. Loading fills an existing option by property name, or builds a new one first.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Damage", "DamageRatio", "TargetType"})]
	public class ES3UserType_MOD_DamageAttrInteraction_DamageOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DamageAttrInteraction_DamageOption() : base(typeof(MOD.DamageAttrInteraction_DamageOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DamageAttrInteraction_DamageOption)obj;

			// Delegates to the damage-data serializer's shared Instance, so that serializer must
			// already be constructed when this write runs. The read case below uses the same
			// Instance, so both sides agree on the stored shape.
			writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DamageAttrInteraction_DamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Damage":
						instance.Damage = reader.Read<MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
						break;
					case "DamageRatio":
						instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.DamageAttrInteractionBaseOption.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		// Starts from a default-constructed option, so a name missing from the data leaves that
		// field at its constructor value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DamageAttrInteraction_DamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DamageAttrInteraction_DamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DamageAttrInteraction_DamageOptionArray() : base(typeof(MOD.DamageAttrInteraction_DamageOption[]), ES3UserType_MOD_DamageAttrInteraction_DamageOption.Instance)
		{
			Instance = this;
		}
	}
}
