/*
 * Serializes an EnterRTEScene event through Easy Save 3 by writing and reading its one _baseKey
 * string under that name, and registers a matching array serializer. Reading walks the saved
 * property names, and any name it does not recognise is skipped.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_RTE_EnterRTEScene : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RTE_EnterRTEScene() : base(typeof(GamePlayEvent.RTE.EnterRTEScene))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.RTE.EnterRTEScene)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.RTE.EnterRTEScene)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			var instance = new GamePlayEvent.RTE.EnterRTEScene();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_RTE_EnterRTESceneArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's static Instance is read at this moment, so the EnterRTEScene
		/// serializer must already have been constructed, or the array type receives null for its
		/// elements.
		/// </summary>
		public ES3UserType_GamePlayEvent_RTE_EnterRTESceneArray() : base(typeof(GamePlayEvent.RTE.EnterRTEScene[]), ES3UserType_GamePlayEvent_RTE_EnterRTEScene.Instance)
		{
			Instance = this;
		}
	}
}
