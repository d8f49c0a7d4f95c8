/*
 * Saves and loads TaskRoomTipData, pairing a room key with a localized tip and a list of
 * BaseBranchCheck display checks, for Easy Save 3. Writing and reading mirror each other property
 * by property, and unknown names in the stream are skipped. The creating overload builds a new
 * instance and fills it through the name-matching loop.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("DisplayChecks", "RoomKey", "Localization_Tip")]
	public class ES3UserType_TaskRoomTipData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_TaskRoomTipData() : base(typeof(TaskRoomTipData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (TaskRoomTipData)obj;
			
			// The serializer for List<BaseBranchCheck> comes from the type manager each time this
			// object is written.
			writer.WriteProperty("DisplayChecks", instance.DisplayChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// Localization_Tip uses LocalizationModuleKeyData, a different type from the
			// LocalizationKeyData used by other classes in this group, and must be read with the
			// matching serializer.
			writer.WriteProperty("Localization_Tip", instance.Localization_Tip, ES3UserType_LocalizationModuleKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (TaskRoomTipData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DisplayChecks":
						// The read list replaces DisplayChecks outright; its serializer is
						// inferred from the generic argument.
						instance.DisplayChecks = reader.Read<List<BaseBranchCheck>>();
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_Tip":
						instance.Localization_Tip = reader.Read<LocalizationModuleKeyData>(ES3UserType_LocalizationModuleKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new TaskRoomTipData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TaskRoomTipDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_TaskRoomTipData.Instance, so that type must be constructed first.
		/// </summary>
		public ES3UserType_TaskRoomTipDataArray() : base(typeof(TaskRoomTipData[]), ES3UserType_TaskRoomTipData.Instance)
		{
			Instance = this;
		}
	}
}
