/*
 * Serializes a MOD_Pack_Stage for Easy Save 3 as two named properties, the Name string and the
 * Rooms list of LevelRoomData, and rebuilds it by matching those names on read. Loading creates a
 * new stage and fills it in place. The array type reuses the element serializer's shared Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Name","Rooms"})]
	public class ES3UserType_MOD_Pack_Stage : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Pack_Stage() : base(typeof(MOD_Pack_Stage)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD_Pack_Stage)obj;
			
			writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			// Rooms gets its serializer from the type manager by the closed List<LevelRoomData>
			// type, because no static instance exists for it.
			writer.WriteProperty("Rooms", instance.Rooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LevelRoomData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Pack_Stage)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Rooms":
						// The reader resolves the list serializer from the generic argument. Rooms
						// saved as null or empty is assigned as read.
						instance.Rooms = reader.Read<System.Collections.Generic.List<LevelRoomData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD_Pack_Stage();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Pack_StageArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance at construction. If
		/// ES3UserType_MOD_Pack_Stage has not been built yet, null is passed.
		/// </summary>
		public ES3UserType_MOD_Pack_StageArray() : base(typeof(MOD_Pack_Stage[]), ES3UserType_MOD_Pack_Stage.Instance)
		{
			Instance = this;
		}
	}
}
