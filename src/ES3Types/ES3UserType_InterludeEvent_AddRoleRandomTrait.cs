/*
 * Saves and loads InterludeEvent.AddRoleRandomTrait with Easy Save 3. The data is two int lists,
 * RandomTrait and FixedTrait, plus _baseKey. Unlike the Initiative handlers, _baseKey is reached
 * as a normal member and is written and read through the string handler. Reading matches entries
 * by name and skips unknown ones. The array handler reuses this element handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RandomTrait", "FixedTrait", "_baseKey")]
	public class ES3UserType_InterludeEvent_AddRoleRandomTrait : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_AddRoleRandomTrait() : base(typeof(InterludeEvent.AddRoleRandomTrait)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (InterludeEvent.AddRoleRandomTrait)obj;
			
			writer.WriteProperty("RandomTrait", instance.RandomTrait, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("FixedTrait", instance.FixedTrait, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			// Because _baseKey is accessible on this type, it is written as an ordinary string
			// property rather than by reflection, but under the same entry name.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (InterludeEvent.AddRoleRandomTrait)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RandomTrait":
						// Each list entry replaces the field's list object, so RandomTrait and
						// FixedTrait never share an instance after load.
						instance.RandomTrait = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "FixedTrait":
						instance.FixedTrait = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A new instance comes from the parameterless constructor, which sets defaults for
            // omitted entries.
            var instance = new InterludeEvent.AddRoleRandomTrait();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_InterludeEvent_AddRoleRandomTraitArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance must already be set here.
		/// </summary>
		public ES3UserType_InterludeEvent_AddRoleRandomTraitArray() : base(typeof(InterludeEvent.AddRoleRandomTrait[]), ES3UserType_InterludeEvent_AddRoleRandomTrait.Instance)
		{
			Instance = this;
		}
	}
}
