/*
 * Gives Easy Save 3 a serializer for MOD.TraitEvent.BaseTraitOption and for arrays of it. The type
 * declares no properties, so writing stores nothing, and reading only creates a fresh instance and
 * skips any property values the save holds.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{})]
	public class ES3UserType_MOD_TraitEvent_BaseTraitOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_BaseTraitOption() : base(typeof(MOD.TraitEvent.BaseTraitOption)){Instance = this; priority = 1;}

		// Writes no properties. The cast only throws InvalidCastException when obj is another
		// type.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.BaseTraitOption)obj;
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.TraitEvent.BaseTraitOption instance = (MOD.TraitEvent.BaseTraitOption)obj;
			foreach(var item0_ in reader.Properties)
			{
				string propertyName = (string)item0_;
				switch(propertyName)
				{
					// Every name lands here, so each stored value is skipped and the reader stays
					// in step with the data.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.TraitEvent.BaseTraitOption instance = new MOD.TraitEvent.BaseTraitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_BaseTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_BaseTraitOptionArray() : base(typeof(MOD.TraitEvent.BaseTraitOption[]), ES3UserType_MOD_TraitEvent_BaseTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
