/*
 * Gives ES3 a serializer for MOD.Buff_TriggerRandomConceptTraitEffect that stores only the
 * SourceKey string. Loading builds a new object and fills it through the two-argument ReadObject.
 * An array serializer reuses the element serializer through its static Instance.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerRandomConceptTraitEffect : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TriggerRandomConceptTraitEffect() : base(typeof(MOD.Buff_TriggerRandomConceptTraitEffect))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerRandomConceptTraitEffect)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerRandomConceptTraitEffect)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any name other than SourceKey is passed to Skip, which moves the reader past
					// that value so the loop can go on to the next name instead of failing the
					// load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TriggerRandomConceptTraitEffect();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerRandomConceptTraitEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is read once, here, and it is set only in the element constructor
		/// above, so the two types must be created in that order.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerRandomConceptTraitEffectArray() : base(typeof(MOD.Buff_TriggerRandomConceptTraitEffect[]), ES3UserType_MOD_Buff_TriggerRandomConceptTraitEffect.Instance)
		{
			Instance = this;
		}
	}
}
