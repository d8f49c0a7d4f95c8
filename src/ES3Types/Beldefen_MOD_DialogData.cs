/*
 * Stores MOD.DialogData in Easy Save 3 format; its only saved member is the Dialogs list of
 * NpcEachDialogOption.EachData entries. The list serializer is looked up through ES3TypeMgr on
 * write and inferred from the generic argument on read.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Dialogs")]
	public class ES3UserType_MOD_DialogData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DialogData() : base(typeof(MOD.DialogData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DialogData)obj;
			writer.WriteProperty("Dialogs", instance.Dialogs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DialogData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Dialogs":
						instance.Dialogs= reader.Read<System.Collections.Generic.List<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh DialogData is created and filled. If the stored data has no Dialogs key,
			// Dialogs keeps whatever the constructor set.
			var instance = new MOD.DialogData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DialogDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DialogDataArray() : base(typeof(MOD.DialogData[]), ES3UserType_MOD_DialogData.Instance)
		{
			Instance = this;
		}
	}
}
