/*
 * Serializes ItemOptionData for Easy Save 3 as TarItemId (int), AnyItme (bool), TriType (the
 * nested EItemTriType enum) and two lists: Checks of BaseBranchCheck and options of
 * GamePlayEvent.BaseOption. The lists are written through serializers fetched from ES3TypeMgr for
 * their list types, and on load the reader resolves those types itself. Keys are compared as
 * case-sensitive strings, so "options" must stay lowercase on both sides. The array type wraps
 * this type's Instance for ItemOptionData[].
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarItemId", "AnyItme", "TriType", "Checks", "options")]
	public class ES3UserType_ItemOptionData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemOptionData() : base(typeof(ItemOptionData))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemOptionData)obj;
			
			writer.WriteProperty("TarItemId", instance.TarItemId, ES3Type_int.Instance);
			writer.WriteProperty("AnyItme", instance.AnyItme, ES3Type_bool.Instance);
			writer.WriteProperty("TriType", instance.TriType, ES3Type_enum.Instance);
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("options", instance.options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemOptionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TarItemId":
						instance.TarItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AnyItme":
						instance.AnyItme = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TriType":
						// TriType is read as ItemOptionData.EItemTriType, the enum nested in the
						// target class.
						instance.TriType = reader.Read<ItemOptionData.EItemTriType>(ES3Type_enum.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "options":
						// Each list that is loaded is assigned as a new List and replaces whatever
						// the instance held before.
						instance.options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemOptionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemOptionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemOptionDataArray() : base(typeof(ItemOptionData[]), ES3UserType_ItemOptionData.Instance)
		{
			Instance = this;
		}
	}
}
