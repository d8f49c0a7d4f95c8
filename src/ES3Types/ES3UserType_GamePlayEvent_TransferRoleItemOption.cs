/*
 * Saves and loads a TransferRoleItemOption through Easy Save 3 as two TargetData values,
 * TransferRole and TransferTarget, plus the base key. Both TargetData fields go through
 * ES3UserType_GamePlayEvent_TargetData.Instance, so that handler must exist before this one writes
 * or reads. ReadObject assigns each known stored name and skips others, and the parameterless
 * overload creates the option and fills it. The array handler takes the element handler from the
 * static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TransferRole", "TransferTarget", "_baseKey")]
	public class ES3UserType_GamePlayEvent_TransferRoleItemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TransferRoleItemOption() : base(typeof(GamePlayEvent.TransferRoleItemOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TransferRoleItemOption)obj;
			
			writer.WriteProperty("TransferRole", instance.TransferRole, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("TransferTarget", instance.TransferTarget, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TransferRoleItemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// TransferRole and TransferTarget have the same type, so only the property
					// name tells them apart; swapping these case labels would silently swap the
					// two targets on load.
					case "TransferRole":
						instance.TransferRole = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "TransferTarget":
						instance.TransferTarget = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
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
			var instance = new GamePlayEvent.TransferRoleItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TransferRoleItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TransferRoleItemOptionArray() : base(typeof(GamePlayEvent.TransferRoleItemOption[]), ES3UserType_GamePlayEvent_TransferRoleItemOption.Instance)
		{
			Instance = this;
		}
	}
}
