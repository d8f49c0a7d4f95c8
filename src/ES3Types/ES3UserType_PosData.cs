/*
 * Saves and loads the nested BattleRoomNodeData.PosData with Easy Save, along with an array
 * handler. Type is an ERoleCount enum written through the generic enum handler. PosNodes is a list
 * of Transforms whose handler the type manager supplies. Reading matches stored names to these two
 * fields, and the one-argument overload constructs PosData first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Type", "PosNodes"})]
	public class ES3UserType_PosData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PosData() : base(typeof(BattleRoomNodeData.PosData))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleRoomNodeData.PosData)obj;
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			// The Transform list is handed to the handler that the type manager returns for
			// List<Transform>, and that handler decides how each Transform is stored.
			writer.WriteProperty("PosNodes", instance.PosNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<Transform>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleRoomNodeData.PosData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Type":
						// The generic argument ERoleCount tells the shared enum handler which enum
						// type to produce.
						instance.Type = reader.Read<BattleRoomNodeData.ERoleCount>(ES3Type_enum.Instance);
						break;
					case "PosNodes":
						instance.PosNodes = reader.Read<System.Collections.Generic.List<UnityEngine.Transform>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A new PosData is created with its parameterless constructor, so a field missing from
            // the data keeps its constructor value.
            var instance = new BattleRoomNodeData.PosData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PosDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_PosDataArray() : base(typeof(BattleRoomNodeData.PosData[]), ES3UserType_PosData.Instance)
		{
			Instance = this;
		}
	}
}
