/*
 * Writes and reads GamePlayEvent.TimeLine.ShowFXSreenOption through Easy Save 3 as four named
 * properties: the string Fx, a prefab reference object, the IsUnBlock flag and _baseKey. Loading
 * fills an instance by matching each stored name, and the array type wraps this one as its
 * element.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Fx","FxReference","IsUnBlock","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowFXSreenOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowFXSreenOption() : base(typeof(GamePlayEvent.TimeLine.ShowFXSreenOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowFXSreenOption)obj;
			
			writer.WriteProperty("Fx", instance.Fx, ES3Type_string.Instance);
			// Fx and FxReference are saved side by side with no link checked between them;
			// FxReference relies on the PrefabResoureReference type's Instance being set.
			writer.WriteProperty("FxReference", instance.FxReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowFXSreenOption)obj;
			// Iterates only the names actually present, so a save missing IsUnBlock leaves it at
			// the constructor's value rather than resetting it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Fx":
						instance.Fx = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FxReference":
						instance.FxReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unrecognized names are skipped so the loop can go on to the next
						// property.
						reader.Skip();
						break;
				}
			}
		}
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.ShowFXSreenOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowFXSreenOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Construct this after the element type, since the element Instance is read here and is
		/// null until then.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_ShowFXSreenOptionArray() : base(typeof(GamePlayEvent.TimeLine.ShowFXSreenOption[]), ES3UserType_GamePlayEvent_TimeLine_ShowFXSreenOption.Instance)
		{
			Instance = this;
		}
	}
}
