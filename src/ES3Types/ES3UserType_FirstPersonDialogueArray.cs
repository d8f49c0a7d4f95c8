/*
 * Saves and loads FirstPersonDialogue objects through ES3, with an array type built on the element
 * serializer. The Dialog property is not written by a built-in type. It is delegated to the
 * FirstPersonEachData serializer, which in turn delegates its list of FirstPersonDialogData. A
 * dialogue is therefore stored as a nested tree of named properties. Reading walks the stored
 * names, fills the matching fields and skips any others.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Dialog", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_FirstPersonDialogue : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_FirstPersonDialogue() : base(typeof(GamePlayEvent.Hall.FirstPersonDialogue))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.FirstPersonDialogue)obj;
			
			// Uses the FirstPersonEachData serializer's static Instance at write time. That
			// serializer must already be constructed whenever a dialogue is saved.
			writer.WriteProperty("Dialog", instance.Dialog, ES3UserType_GamePlayEvent_Hall_FirstPersonEachData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.FirstPersonDialogue)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Dialog":
						// Reads Dialog back through the same nested serializer that wrote it, so
						// the nested object's own property names are handled there.
						instance.Dialog = reader.Read<GamePlayEvent.Hall.FirstPersonDialogue.FirstPersonEachData>(ES3UserType_GamePlayEvent_Hall_FirstPersonEachData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names keeps loading working when the stored object has
						// more properties than this reader knows.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A loaded dialogue starts from its parameterless constructor, so any field absent
			// from the data keeps that constructor's value.
			var instance = new GamePlayEvent.Hall.FirstPersonDialogue();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_FirstPersonDialogueArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_FirstPersonDialogueArray() : base(typeof(GamePlayEvent.Hall.FirstPersonDialogue[]), ES3UserType_GamePlayEvent_Hall_FirstPersonDialogue.Instance)
		{
			Instance = this;
		}
	}
}
