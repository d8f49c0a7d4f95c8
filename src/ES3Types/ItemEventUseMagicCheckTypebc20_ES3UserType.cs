/*
 * Saves and loads ItemEvent.UseMagicCheck with Easy Save 3 as the bool IsAllMagic and the int
 * MagicId, each under its own key. The two fields are written and read independently, so MagicId
 * is stored even when IsAllMagic is true. The array type handles UseMagicCheck[] with the object
 * type's static Instance as its element serializer.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsAllMagic", "MagicId")]
	public class ES3UserType_ItemEvent_UseMagicCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_UseMagicCheck() : base(typeof(ItemEvent.UseMagicCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.UseMagicCheck)obj;
			
			writer.WriteProperty("IsAllMagic", instance.IsAllMagic, ES3Type_bool.Instance);
			writer.WriteProperty("MagicId", instance.MagicId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.UseMagicCheck)obj;
			// Each field is assigned as its key is met, so if a key appears twice the later value
			// is the one kept.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsAllMagic":
						instance.IsAllMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MagicId":
						instance.MagicId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.UseMagicCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_UseMagicCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_UseMagicCheckArray() : base(typeof(ItemEvent.UseMagicCheck[]), ES3UserType_ItemEvent_UseMagicCheck.Instance)
		{
			Instance = this;
		}
	}
}
