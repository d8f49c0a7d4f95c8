/*
 * Stores and loads Initiative_TargetSanStateCheck with Easy Save 3. It uses the same three-entry
 * layout as the life-state check: a State enum, a Not bool and the private _baseKey. Here the
 * State enum is ESanState. Unknown names are skipped on read. The array class delegates to this
 * handler.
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
	[ES3PropertiesAttribute("State", "Not", "_baseKey")]
	public class ES3UserType_Initiative_TargetSanStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_TargetSanStateCheck() : base(typeof(Initiative_TargetSanStateCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_TargetSanStateCheck)obj;
			
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_TargetSanStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "State":
						// The generic argument ESanState decides how the stored enum is converted
						// back.
						instance.State = reader.Read<ESanState>(ES3Type_enum.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					// Skip advances past an unrecognised value so later names still match.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new Initiative_TargetSanStateCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_TargetSanStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is required to be set before this constructor runs.
		/// </summary>
		public ES3UserType_Initiative_TargetSanStateCheckArray() : base(typeof(Initiative_TargetSanStateCheck[]), ES3UserType_Initiative_TargetSanStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
