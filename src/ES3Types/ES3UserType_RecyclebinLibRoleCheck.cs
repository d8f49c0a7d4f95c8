/*
 * Saves and loads RecyclebinLibRoleCheck for Easy Save 3 as a single string property, _key.
 * Reading creates a new instance and fills it by property name. The array type reuses this
 * serializer as its element type.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"_key"})]
	public class ES3UserType_RecyclebinLibRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RecyclebinLibRoleCheck() : base(typeof(RecyclebinLibRoleCheck))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (RecyclebinLibRoleCheck)obj;
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (RecyclebinLibRoleCheck)obj;
			// Only _key is recognised. Any other stored property is skipped, and _key keeps its
			// constructor value if absent.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new RecyclebinLibRoleCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RecyclebinLibRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_RecyclebinLibRoleCheck.Instance at construction time, so the element
		/// serializer has to be constructed first.
		/// </summary>
		public ES3UserType_RecyclebinLibRoleCheckArray() : base(typeof(RecyclebinLibRoleCheck[]), ES3UserType_RecyclebinLibRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
