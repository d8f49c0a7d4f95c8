/*
 * Persists Initiative_TargetLifeStateCheck with Easy Save 3 as three named entries: an ELifeState
 * value, a Not bool and the private _baseKey. Reading assigns whichever of these names appear and
 * skips any others. A new instance is created when no target is given. The array handler reuses
 * this one.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Stores a life-state enum, a Not flag and the inherited _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("State", "Not", "_baseKey")]
	public class ES3UserType_Initiative_TargetLifeStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_TargetLifeStateCheck() : base(typeof(Initiative_TargetLifeStateCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_TargetLifeStateCheck)obj;
			
			// State uses the shared enum handler, and the read side names ELifeState as the
			// generic argument.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_TargetLifeStateCheck)obj;
			// A file without Not leaves Not at the current value of the object being filled.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "State":
						instance.State = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
            // Needs a parameterless constructor; its defaults remain for any entry the data omits.
            var instance = new Initiative_TargetLifeStateCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_TargetLifeStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element handler's Instance at construction, so that handler must already
		/// exist.
		/// </summary>
		public ES3UserType_Initiative_TargetLifeStateCheckArray() : base(typeof(Initiative_TargetLifeStateCheck[]), ES3UserType_Initiative_TargetLifeStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
