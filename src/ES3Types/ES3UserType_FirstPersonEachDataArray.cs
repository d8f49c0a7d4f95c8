/*
 * Saves and loads FirstPersonEachData, the nested holder of a dialogue's lines, through ES3, and
 * adds an array type over it. Its only property, Datas, is a List of FirstPersonDialogData. The
 * list serializer is looked up from ES3's type manager rather than taken from a static field. Each
 * element in the list is then handled by the FirstPersonDialogData serializer. Reading fills Datas
 * if it is present and skips every other name.
 */
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Datas"})]
	public class ES3UserType_GamePlayEvent_Hall_FirstPersonEachData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_FirstPersonEachData() : base(typeof(GamePlayEvent.Hall.FirstPersonDialogue.FirstPersonEachData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.FirstPersonDialogue.FirstPersonEachData)obj;
			
			// Asks ES3TypeMgr for the List<FirstPersonDialogData> serializer on every write
			// instead of caching it.
			writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Hall.FirstPersonDialogData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.FirstPersonDialogue.FirstPersonEachData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Datas":
						// No serializer is passed here, so the reader works out the list's
						// serializer from the generic type argument.
						instance.Datas = reader.Read<System.Collections.Generic.List<GamePlayEvent.Hall.FirstPersonDialogData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Loading builds the holder with its parameterless constructor, then fills it. Missing
			// Datas leaves whatever that constructor set.
			var instance = new GamePlayEvent.Hall.FirstPersonDialogue.FirstPersonEachData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_FirstPersonEachDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_FirstPersonEachDataArray() : base(typeof(GamePlayEvent.Hall.FirstPersonDialogue.FirstPersonEachData[]), ES3UserType_GamePlayEvent_Hall_FirstPersonEachData.Instance)
		{
			Instance = this;
		}
	}
}
