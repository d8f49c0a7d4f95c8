/*
 * Serializes ImmuneDamageTypesData by its Records list of ImmuneDamageTypesRecord entries. Each
 * entry is of the type handled by ES3UserType_ImmuneDamageTypesRecord. _immuDamageElements,
 * _reduceTypes and _reduceRoleTypes appear in the attribute but have no write or read here.
 */
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_immuDamageElements", "_reduceTypes", "_reduceRoleTypes", "Records")]
	public class ES3UserType_ImmuneDamageTypesData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ImmuneDamageTypesData() : base(typeof(ImmuneDamageTypesData))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ImmuneDamageTypesData)obj;
			
			// The list serializer is resolved by the type manager from
			// List<ImmuneDamageTypesData.ImmuneDamageTypesRecord> on every write.
			writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ImmuneDamageTypesData.ImmuneDamageTypesRecord>)));
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ImmuneDamageTypesData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<ImmuneDamageTypesData.ImmuneDamageTypesRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Members absent from the data, including the three that are never saved, keep what
			// the parameterless constructor sets.
			var instance = new ImmuneDamageTypesData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ImmuneDamageTypesDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ImmuneDamageTypesDataArray() : base(typeof(ImmuneDamageTypesData[]), ES3UserType_ImmuneDamageTypesData.Instance)
		{
			Instance = this;
		}
	}
}
