/*
 * Saves and loads GamePlayEvent.RandomOption through Easy Save 3. ConfigOpts goes through the
 * serializer ES3TypeMgr finds for List<BaseOption> and _baseKey is stored as a string. Reading
 * matches keys by name in any order, also accepting an Opts list, and skips unknown keys.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ConfigOpts", "_baseKey", "Opts")]
	public class ES3UserType_GamePlayEvent_RandomOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RandomOption() : base(typeof(GamePlayEvent.RandomOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.RandomOption)obj;
			// The list serializer is looked up by type on each write rather than held in a static
			// field.
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.RandomOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "ConfigOpts":
						instance.ConfigOpts = reader.Read<List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					case "Opts":
						// Opts is read with a serializer the reader derives from
						// List<IOptionFunction>.
						instance.Opts = reader.Read<List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.RandomOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
