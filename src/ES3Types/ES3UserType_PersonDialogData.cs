/*
 * Saves and loads PersonDialogData with Easy Save: a name key plus five list fields holding
 * dialogue groups, dialogue entries and three lists of GamePlayEvent.BaseOption. Strings use the
 * string handler directly. Each list's handler is fetched from ES3TypeMgr by its closed List type
 * when writing, and the reader resolves it from the generic argument when reading. ReadObject
 * fills an existing instance by name, and the one-argument overload creates a fresh
 * PersonDialogData first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"NameKey", "ModuleDialogueConfigDatas", "DialogueConfigDatas", "OpenOpt", "CloseOpt", "ClickRoleOpt"})]
	public class ES3UserType_PersonDialogData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PersonDialogData() : base(typeof(PersonDialogData))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PersonDialogData)obj;
			writer.WriteProperty("NameKey", instance.NameKey, ES3Type_string.Instance);
			// GetES3Type looks up or builds the handler for the whole List<GroupDialogData>, and
			// that handler in turn serializes each GroupDialogData element.
			writer.WriteProperty("ModuleDialogueConfigDatas", instance.ModuleDialogueConfigDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GroupDialogData>)));
			writer.WriteProperty("DialogueConfigDatas", instance.DialogueConfigDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<DialogueData>)));
			// OpenOpt, CloseOpt and ClickRoleOpt share one list type, so each of these three
			// lookups asks the type manager for the same handler.
			writer.WriteProperty("OpenOpt", instance.OpenOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("CloseOpt", instance.CloseOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ClickRoleOpt", instance.ClickRoleOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PersonDialogData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "NameKey":
						instance.NameKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ModuleDialogueConfigDatas":
						// No handler is passed here, so the reader picks one from the generic List
						// type. This matches the handler used on the write side.
						instance.ModuleDialogueConfigDatas = reader.Read<System.Collections.Generic.List<GroupDialogData>>();
						break;
					case "DialogueConfigDatas":
						instance.DialogueConfigDatas = reader.Read<System.Collections.Generic.List<DialogueData>>();
						break;
					case "OpenOpt":
						instance.OpenOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "CloseOpt":
						instance.CloseOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "ClickRoleOpt":
						instance.ClickRoleOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						// A stored name with no matching case is skipped, so fields added to or
						// removed from the data do not stop loading.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A list that is absent from the data keeps whatever value the PersonDialogData
            // constructor gave it.
            var instance = new PersonDialogData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PersonDialogDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is captured at this point, so the PersonDialogData
		/// handler has to be constructed before this array handler.
		/// </summary>
		public ES3UserType_PersonDialogDataArray() : base(typeof(PersonDialogData[]), ES3UserType_PersonDialogData.Instance)
		{
			Instance = this;
		}
	}
}
