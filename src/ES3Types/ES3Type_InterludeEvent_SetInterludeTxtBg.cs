/*
 * Converts InterludeEvent.SetInterludeTxtBg to and from Easy Save 3 data, covering the SetMode
 * enum, the SpritePath string and _baseKey. Writing emits the three properties in a fixed order,
 * while reading accepts them in any order and tolerates absent or extra ones. A second class
 * handles arrays of this type by reusing the element serializer.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("SetMode", "SpritePath", "_baseKey")]
	public class ES3UserType_InterludeEvent_SetInterludeTxtBg : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_SetInterludeTxtBg() : base(typeof(InterludeEvent.SetInterludeTxtBg)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.SetInterludeTxtBg)obj;
			
			writer.WriteProperty("SetMode", instance.SetMode, ES3Type_enum.Instance);
			writer.WriteProperty("SpritePath", instance.SpritePath, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.SetInterludeTxtBg)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SetMode":
						// SetMode is read as the nested ETxtBgState enum through the generic enum
						// serializer; the generic argument must match the field's type for the
						// assignment to compile.
						instance.SetMode = reader.Read<InterludeEvent.SetInterludeTxtBg.ETxtBgState>(ES3Type_enum.Instance);
						break;
					case "SpritePath":
						instance.SpritePath = reader.Read<System.String>(ES3Type_string.Instance);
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
			var instance = new InterludeEvent.SetInterludeTxtBg();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_SetInterludeTxtBgArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_SetInterludeTxtBgArray() : base(typeof(InterludeEvent.SetInterludeTxtBg[]), ES3UserType_InterludeEvent_SetInterludeTxtBg.Instance)
		{
			Instance = this;
		}
	}
}
