/*
 * Writes and reads ItemEvent.SelfCharacterIdCheck with Easy Save 3 as the int CharacterId and the
 * bool Not. Reading loops over the stored keys, so their order in the save does not matter. A save
 * that holds only CharacterId still loads and leaves Not at the value the instance already had.
 * The array type serializes SelfCharacterIdCheck[] and takes this type's Instance as its element
 * serializer when it is constructed.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CharacterId", "Not")]
	public class ES3UserType_ItemEvent_SelfCharacterIdCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_SelfCharacterIdCheck() : base(typeof(ItemEvent.SelfCharacterIdCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.SelfCharacterIdCheck)obj;
			
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.SelfCharacterIdCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Skip consumes the unrecognized value, so the next key is read from the
						// right position.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.SelfCharacterIdCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_SelfCharacterIdCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_SelfCharacterIdCheckArray() : base(typeof(ItemEvent.SelfCharacterIdCheck[]), ES3UserType_ItemEvent_SelfCharacterIdCheck.Instance)
		{
			Instance = this;
		}
	}
}
