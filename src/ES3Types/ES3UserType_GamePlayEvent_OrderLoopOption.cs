/*
 * Saves and loads GamePlayEvent.OrderLoopOption through Easy Save 3. OptionIndex and
 * SelectPanelOption are written as nested objects by the OrderIndex and ShowSelectPanelOption
 * serializers, ConfigOpts by the list serializer ES3TypeMgr returns for List<BaseOption>, and
 * _baseKey as a string. Reading dispatches on key names in any order, also accepts an Opts list,
 * and skips the rest.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("OptionIndex", "SelectPanelOption", "ConfigOpts", "_baseKey", "Opts")]
	public class ES3UserType_GamePlayEvent_OrderLoopOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OrderLoopOption() : base(typeof(GamePlayEvent.OrderLoopOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OrderLoopOption)obj;
			// The nested serializers are reached through their static Instance fields, so the
			// OrderIndex and ShowSelectPanelOption serializers must be constructed before a save
			// or load touches this type.
			writer.WriteProperty("OptionIndex", instance.OptionIndex, ES3UserType_GamePlayEvent_OrderIndex.Instance);
			writer.WriteProperty("SelectPanelOption", instance.SelectPanelOption, ES3UserType_GamePlayEvent_ShowSelectPanelOption.Instance);
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OrderLoopOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "OptionIndex":
						instance.OptionIndex = reader.Read<GamePlayEvent.OrderIndex>(ES3UserType_GamePlayEvent_OrderIndex.Instance);
						break;
					case "SelectPanelOption":
						instance.SelectPanelOption = reader.Read<GamePlayEvent.ShowSelectPanelOption>(ES3UserType_GamePlayEvent_ShowSelectPanelOption.Instance);
						break;
					case "ConfigOpts":
						instance.ConfigOpts = reader.Read<List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					case "Opts":
						// Opts is read without a given serializer, so the reader derives one from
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
			// Keys absent from the data leave a new object's own defaults in place.
			var instance = new GamePlayEvent.OrderLoopOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OrderLoopOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OrderLoopOptionArray() : base(typeof(GamePlayEvent.OrderLoopOption[]), ES3UserType_GamePlayEvent_OrderLoopOption.Instance)
		{
			Instance = this;
		}
	}
}
