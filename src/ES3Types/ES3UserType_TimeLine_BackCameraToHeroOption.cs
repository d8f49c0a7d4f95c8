/*
 * Serializes GamePlayEvent.TimeLine.BackCameraToHeroOption for Easy Save 3, where the only stored
 * property is the string _baseKey. Reading creates a new object, assigns _baseKey when its key is
 * found and skips any other key.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_BackCameraToHeroOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_BackCameraToHeroOption() : base(typeof(GamePlayEvent.TimeLine.BackCameraToHeroOption))
		{
			// Set on construction so the array serializer below can pass it in as its element
			// type.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.BackCameraToHeroOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.BackCameraToHeroOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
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
			// If the save holds no _baseKey entry, the returned object keeps whatever its
			// parameterless constructor set.
			var instance = new GamePlayEvent.TimeLine.BackCameraToHeroOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_BackCameraToHeroOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the element serializer's Instance to be assigned before this runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_BackCameraToHeroOptionArray() : base(typeof(GamePlayEvent.TimeLine.BackCameraToHeroOption[]), ES3UserType_GamePlayEvent_TimeLine_BackCameraToHeroOption.Instance)
		{
			Instance = this;
		}
	}
}
