/*
 * Saves and loads ItemEvent.Item_SelfLifeStateCheck objects with Easy Save 3. They are written as
 * the enum LifeState and the bool Not, each under its own key, and read back by key name. The
 * object type can fill an existing instance or build a new one. The array type uses the object
 * type's static Instance as its element serializer, so the object type must be constructed first.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("LifeState", "Not")]
	public class ES3UserType_ItemEvent_Item_SelfLifeStateCheck : ES3ObjectType
	{
        /// <summary>
        /// The constructor sets this field. It is null until the first instance exists, and each
        /// later construction overwrites it.
        /// </summary>
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_Item_SelfLifeStateCheck() : base(typeof(ItemEvent.Item_SelfLifeStateCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.Item_SelfLifeStateCheck)obj;
			
			writer.WriteProperty("LifeState", instance.LifeState, ES3Type_enum.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.Item_SelfLifeStateCheck)obj;
			// Keys are handled in the order they are stored. A missing key leaves its field at the
			// constructed value, and unknown keys are skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LifeState":
						instance.LifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.Item_SelfLifeStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_Item_SelfLifeStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_Item_SelfLifeStateCheckArray() : base(typeof(ItemEvent.Item_SelfLifeStateCheck[]), ES3UserType_ItemEvent_Item_SelfLifeStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
