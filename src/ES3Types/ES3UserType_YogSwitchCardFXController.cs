/*
 * Saves and loads one float, CurrentValue, of a YogSwitchCardFXController component through ES3.
 * The component's other fields are neither written nor read, so on load they keep the values
 * already on the component.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_material", "_disolveId", "_blackLightMul", "CurrentValue", "serializationData"})]
	public class ES3UserType_YogSwitchCardFXController : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_YogSwitchCardFXController() : base(typeof(global::YogSwitchCardFXController))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::YogSwitchCardFXController)obj;
			
			writer.WriteProperty("CurrentValue", instance.CurrentValue, ES3Type_float.Instance);
		}

		// If the data has no CurrentValue key, the current value stays; any other key is skipped.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::YogSwitchCardFXController)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CurrentValue":
						instance.CurrentValue = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_YogSwitchCardFXControllerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses ES3UserType_YogSwitchCardFXController.Instance, read at construction, as the
		/// element serializer.
		/// </summary>
		public ES3UserType_YogSwitchCardFXControllerArray() : base(typeof(YogSwitchCardFXController[]), ES3UserType_YogSwitchCardFXController.Instance)
		{
			Instance = this;
		}
	}
}
