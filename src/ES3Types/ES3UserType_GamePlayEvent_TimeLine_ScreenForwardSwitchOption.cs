/*
 * Teaches Easy Save 3 how to save and load a GamePlayEvent.TimeLine.ScreenForwardSwitchOption
 * field by field, and how to handle arrays of it. WriteObject emits six named properties.
 * ReadObject walks whatever names the stream holds and assigns the matching fields. The
 * parameterless ReadObject builds a fresh instance before handing it to that overload. The array
 * type reuses the element type's static Instance, so the element type must be constructed first.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Index","Duration","IsNoWaitProcess","SetRestIndex","RestId","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ScreenForwardSwitchOption : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor, so it holds the most recently constructed instance and stays
		/// null until one is built; the array type below reads it.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ScreenForwardSwitchOption() : base(typeof(GamePlayEvent.TimeLine.ScreenForwardSwitchOption))
		{ 
			Instance = this;
			// Priority 1 is the value the type manager weighs against other ES3Types for the same
			// class.
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ScreenForwardSwitchOption)obj;
			
			// Property names written here must match the read switch and the attribute list
			// exactly; a name written under one spelling and read under another is skipped on
			// load, and the field keeps its default.
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
			writer.WriteProperty("IsNoWaitProcess", instance.IsNoWaitProcess, ES3Type_bool.Instance);
			writer.WriteProperty("SetRestIndex", instance.SetRestIndex, ES3Type_bool.Instance);
			writer.WriteProperty("RestId", instance.RestId, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ScreenForwardSwitchOption)obj;
			// Names arrive in stream order, not write order, and a name absent from the stream
			// leaves that field as the new instance's constructor set it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Duration":
						instance.Duration = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsNoWaitProcess":
						instance.IsNoWaitProcess = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SetRestIndex":
						instance.SetRestIndex = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RestId":
						instance.RestId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names, such as ones from a save with extra fields, are skipped
						// so the rest of the object still loads.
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
            var instance = new GamePlayEvent.TimeLine.ScreenForwardSwitchOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ScreenForwardSwitchOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ScreenForwardSwitchOption.Instance is read at construction time; if the element type has
		/// not been constructed yet, null is passed as the element type.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_ScreenForwardSwitchOptionArray() : base(typeof(GamePlayEvent.TimeLine.ScreenForwardSwitchOption[]), ES3UserType_GamePlayEvent_TimeLine_ScreenForwardSwitchOption.Instance)
		{
			Instance = this;
		}
	}
}
