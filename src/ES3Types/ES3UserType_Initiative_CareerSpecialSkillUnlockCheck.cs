/*
 * Saves and loads Initiative_CareerSpecialSkillUnlockCheck objects with Easy Save 3. WriteObject
 * emits SkillId, Not and the private _baseKey as named entries. The two-argument ReadObject walks
 * the names it finds in the file and assigns the fields that match. The one-argument ReadObject
 * builds a fresh instance and feeds it through that same loop. The array handler reuses this
 * element handler through its static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SkillId", "Not", "_baseKey")]
	public class ES3UserType_Initiative_CareerSpecialSkillUnlockCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The constructor publishes itself as Instance, so that field stays null until an object
		/// of this class has been built.
		/// </summary>
		public ES3UserType_Initiative_CareerSpecialSkillUnlockCheck() : base(typeof(Initiative_CareerSpecialSkillUnlockCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_CareerSpecialSkillUnlockCheck)obj;
			
			// SkillId, Not and the inherited private _baseKey are written here.
			writer.WriteProperty("SkillId", instance.SkillId, ES3Type_int.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_CareerSpecialSkillUnlockCheck)obj;
			// Only names present in the file are assigned; a field with no entry keeps the value
			// obj already held.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "SkillId":
						instance.SkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						// _baseKey is private, so it is set by name through the reader, and its
						// string type comes from the generic argument.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						// Skip moves past the value of an unrecognised name so the next name is
						// read in step.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new Initiative_CareerSpecialSkillUnlockCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_CareerSpecialSkillUnlockCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is read here, so that handler must be constructed first
		/// or the array gets a null element type.
		/// </summary>
		public ES3UserType_Initiative_CareerSpecialSkillUnlockCheckArray() : base(typeof(Initiative_CareerSpecialSkillUnlockCheck[]), ES3UserType_Initiative_CareerSpecialSkillUnlockCheck.Instance)
		{
			Instance = this;
		}
	}
}
