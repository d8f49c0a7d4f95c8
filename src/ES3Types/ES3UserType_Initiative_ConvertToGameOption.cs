/*
 * Converts Initiative_ConvertToGameOption objects to and from Easy Save 3 data. The data is the
 * Opts list of GamePlayEvent.BaseOption and the private _baseKey. Writing emits both entries by
 * name. Reading matches the names and skips anything else. The one-argument ReadObject creates a
 * blank instance before filling it. A companion handler covers arrays of the type.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Opts and the inherited _baseKey are stored and read back.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Opts", "_baseKey")]
	public class ES3UserType_Initiative_ConvertToGameOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_ConvertToGameOption() : base(typeof(Initiative_ConvertToGameOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_ConvertToGameOption)obj;
			
			// The list handler is fetched from the type manager by the declared type
			// List<BaseOption> on each write; the read side lets Read<T> pick the handler from
			// that same generic type.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_ConvertToGameOption)obj;
			// An entry named Opts replaces the whole list reference rather than merging into an
			// existing list.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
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
            // Requires a parameterless constructor; with no Opts entry in the file, Opts stays at
            // whatever that constructor sets.
            var instance = new Initiative_ConvertToGameOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_ConvertToGameOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Initiative_ConvertToGameOptionArray() : base(typeof(Initiative_ConvertToGameOption[]), ES3UserType_Initiative_ConvertToGameOption.Instance)
		{
			Instance = this;
		}
	}
}
