/*
 * Serializes Initiative_ConvertToGameBranchCheck for Easy Save 3 by writing its Check object and
 * its private _baseKey under fixed names. It restores them by matching those names while reading.
 * Check is encoded by whatever handler ES3UserType_BaseBranchCheck.Instance holds, so its nested
 * layout follows that handler. The array class wraps this element handler.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Check and the inherited _baseKey are saved. On load, a file without Check leaves Check at
	/// whatever the new instance starts with.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Check", "_baseKey")]
	public class ES3UserType_Initiative_ConvertToGameBranchCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_ConvertToGameBranchCheck() : base(typeof(Initiative_ConvertToGameBranchCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_ConvertToGameBranchCheck)obj;
			
			// The same BaseBranchCheck handler is passed on the read side, so the two calls must
			// stay paired or Check will not round-trip.
			writer.WriteProperty("Check", instance.Check, ES3UserType_BaseBranchCheck.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_ConvertToGameBranchCheck)obj;
			// When this fills an existing object, a missing Check leaves that object's current
			// Check untouched.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Check":
						instance.Check = reader.Read<global::BaseBranchCheck>(ES3UserType_BaseBranchCheck.Instance);
						break;
					case "_baseKey":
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
            var instance = new Initiative_ConvertToGameBranchCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_ConvertToGameBranchCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element handler's Instance at construction, so that handler has to exist
		/// beforehand.
		/// </summary>
		public ES3UserType_Initiative_ConvertToGameBranchCheckArray() : base(typeof(Initiative_ConvertToGameBranchCheck[]), ES3UserType_Initiative_ConvertToGameBranchCheck.Instance)
		{
			Instance = this;
		}
	}
}
