/*
 * Converts a WaitRoundInitiativeOption to and from ES3 data as two keys: the public Id and a
 * string field accessed by name. ReadObject<T>(reader) creates the option with its parameterless
 * constructor and then applies the stored keys through the two-argument overload. A key missing
 * from the data leaves the constructor's value.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Id", "_baseKey"})]
	public class ES3UserType_WaitRoundInitiativeOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_WaitRoundInitiativeOption() : base(typeof(global::WaitRoundInitiativeOption))
		{
			Instance = this;
			priority = 1;
		}


		// Only Id and the inherited _baseKey are written. Any other field of the option comes back
		// at its constructor value.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::WaitRoundInitiativeOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// _baseKey is written by field name, so renaming that field breaks this call and the
			// SetPrivateField call on load.
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::WaitRoundInitiativeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						// Read as a string from the generic argument with no explicit ES3 type,
						// then set on the field by name.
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
			var instance = new global::WaitRoundInitiativeOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_WaitRoundInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses ES3UserType_WaitRoundInitiativeOption.Instance, read when this constructor runs, as
		/// the element serializer.
		/// </summary>
		public ES3UserType_WaitRoundInitiativeOptionArray() : base(typeof(global::WaitRoundInitiativeOption[]), ES3UserType_WaitRoundInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
