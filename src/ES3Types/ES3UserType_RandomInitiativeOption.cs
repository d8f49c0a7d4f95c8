/*
 * Saves and loads RandomInitiativeOption objects with Easy Save: the public RandomList of
 * BaseInitiativeSkillOption entries and the non-public _baseKey. The list handler is fetched from
 * the type manager when writing and resolved from the generic type when reading. The private key
 * is written and restored by field name through the writer and reader. An array handler reuses
 * this handler for each element.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"RandomList", "_baseKey"})]
	public class ES3UserType_RandomInitiativeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RandomInitiativeOption() : base(typeof(RandomInitiativeOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (RandomInitiativeOption)obj;
			// Each list element is written by the handler the type manager assigns to
			// BaseInitiativeSkillOption entries within the List handler.
			writer.WriteProperty("RandomList", instance.RandomList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseInitiativeSkillOption>)));
			// Only the field name and owner are given; the writer reads the private field from the
			// instance itself.
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (RandomInitiativeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "RandomList":
						instance.RandomList = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					case "_baseKey":
						// The key value is read first, with its handler resolved from string.
						// SetPrivateField then assigns it by name, because the field has no public
						// setter here.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new RandomInitiativeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RandomInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RandomInitiativeOptionArray() : base(typeof(RandomInitiativeOption[]), ES3UserType_RandomInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
