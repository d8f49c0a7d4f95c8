/*
 * Saves and loads MOD.BuffSpecificTagData with Easy Save 3 as two named properties, Tags and Not,
 * and registers a matching serializer for arrays of it. Writing emits both properties. Reading
 * matches each stored property by name, so their order in the data does not matter, and any other
 * name is skipped.
 */
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Tags",
		"Not"
	})]
	public class ES3UserType_MOD_BuffSpecificTagData : ES3ObjectType
	{
		public static ES3Type Instance;

		// Stores itself in Instance so that other serializers, such as the one for the target
		// data, can pass it for nested values.
		public ES3UserType_MOD_BuffSpecificTagData() : base(typeof(MOD.BuffSpecificTagData))
		{
			ES3UserType_MOD_BuffSpecificTagData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.BuffSpecificTagData buffSpecificTagData = (MOD.BuffSpecificTagData)obj;
			writer.WriteProperty("Tags", buffSpecificTagData.Tags, ES3TypeMgr.GetES3Type(typeof(List<ERoleTag>)));
			writer.WriteProperty("Not", buffSpecificTagData.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.BuffSpecificTagData buffSpecificTagData = (MOD.BuffSpecificTagData)obj;
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					if (!(name == "Tags"))
					{
						if (!(name == "Not"))
						{
							reader.Skip();
						}
						else
						{
							buffSpecificTagData.Not = reader.Read<bool>(ES3Type_bool.Instance);
						}
					}
					else
					{
						// The value is read without a serializer argument, so the reader resolves
						// the List<ERoleTag> serializer itself; the write looks it up through
						// ES3TypeMgr instead.
						buffSpecificTagData.Tags = reader.Read<List<ERoleTag>>();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.BuffSpecificTagData buffSpecificTagData = new MOD.BuffSpecificTagData();
			this.ReadObject<T>(reader, buffSpecificTagData);
			return buffSpecificTagData;
		}
	}

	public class ES3UserType_MOD_BuffSpecificTagDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The base receives the element serializer from its static Instance, so the element type
		/// must be constructed first.
		/// </summary>
		public ES3UserType_MOD_BuffSpecificTagDataArray() : base(typeof(MOD.BuffSpecificTagData[]), ES3UserType_MOD_BuffSpecificTagData.Instance)
		{
			ES3UserType_MOD_BuffSpecificTagDataArray.Instance = this;
		}
	}
}
