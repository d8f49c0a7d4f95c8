/*
 * Easy Save 3 serializer for GamePlayEvent.TimeLine.CloseFirestPersonPanel, whose only stored
 * value is the string _baseKey. It is laid out like the other single-key serializer here,
 * BackCameraToHeroOption.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_CloseFirestPersonPanel : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_CloseFirestPersonPanel() : base(typeof(GamePlayEvent.TimeLine.CloseFirestPersonPanel))
		{
			// The array serializer and any nesting types get this object through Instance, so it
			// must be set before they are built.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.CloseFirestPersonPanel)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.CloseFirestPersonPanel)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// Only _baseKey is restored, and other keys in the save are skipped.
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
			// A new object is created first, so if the save lacks _baseKey the field keeps its
			// constructor value.
			var instance = new GamePlayEvent.TimeLine.CloseFirestPersonPanel();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_CloseFirestPersonPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type ends up null if the CloseFirestPersonPanel serializer has not been
		/// constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_CloseFirestPersonPanelArray() : base(typeof(GamePlayEvent.TimeLine.CloseFirestPersonPanel[]), ES3UserType_GamePlayEvent_TimeLine_CloseFirestPersonPanel.Instance)
		{
			Instance = this;
		}
	}
}
