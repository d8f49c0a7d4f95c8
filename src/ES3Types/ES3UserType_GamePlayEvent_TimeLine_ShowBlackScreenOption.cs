/*
 * Serializes GamePlayEvent.TimeLine.ShowBlackScreenOption for Easy Save 3 as nine named
 * properties: a localization key object, a speaker override string, a delay, four flags, a nested
 * option list and _baseKey. Most fields use fixed type instances. The Opts list, by contrast, is
 * resolved through the type manager on every write and left to the reader to resolve on load.
 * Reading matches names in any order and skips unknown ones; the parameterless ReadObject creates
 * the object first, and the array type depends on this type's Instance being set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Localization_Des","OverrideSpeakRole","DelayTime","IsHideBlack","IsClickBack","IsCloseAnim","IsNoWaitProcess","Opts","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowBlackScreenOption : ES3ObjectType
	{
		/// <summary>
		/// Null until this constructor runs; the array type below captures its value at
		/// construction.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowBlackScreenOption() : base(typeof(GamePlayEvent.TimeLine.ShowBlackScreenOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowBlackScreenOption)obj;
			
			// Localization_Des goes through the LocalizationKeyData user type, so that type's
			// Instance must be set before any write.
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("OverrideSpeakRole", instance.OverrideSpeakRole, ES3Type_string.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
			writer.WriteProperty("IsHideBlack", instance.IsHideBlack, ES3Type_bool.Instance);
			writer.WriteProperty("IsClickBack", instance.IsClickBack, ES3Type_bool.Instance);
			writer.WriteProperty("IsCloseAnim", instance.IsCloseAnim, ES3Type_bool.Instance);
			writer.WriteProperty("IsNoWaitProcess", instance.IsNoWaitProcess, ES3Type_bool.Instance);
            // The List<BaseOption> type is looked up through ES3TypeMgr at each write instead of
            // being held in a field, so the lookup repeats for every object written.
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowBlackScreenOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_Des":
						instance.Localization_Des = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "OverrideSpeakRole":
						instance.OverrideSpeakRole = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsHideBlack":
						instance.IsHideBlack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsClickBack":
						instance.IsClickBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsCloseAnim":
						instance.IsCloseAnim = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsNoWaitProcess":
						instance.IsNoWaitProcess = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "Opts":
                        // Unlike the other cases, no ES3Type is passed here, so the reader works
                        // out the list type itself; the result replaces any list the constructor
                        // created.
                        instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps the reader in step when the stream holds a name outside
						// the nine cases.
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
            // Created with the parameterless constructor; properties absent from the save keep its
            // defaults.
            var instance = new GamePlayEvent.TimeLine.ShowBlackScreenOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowBlackScreenOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_ShowBlackScreenOptionArray() : base(typeof(GamePlayEvent.TimeLine.ShowBlackScreenOption[]), ES3UserType_GamePlayEvent_TimeLine_ShowBlackScreenOption.Instance)
		{
			Instance = this;
		}
	}
}
