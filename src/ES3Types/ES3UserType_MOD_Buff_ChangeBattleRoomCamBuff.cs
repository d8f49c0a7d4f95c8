/*
 * Stores the float Size and the source key of a MOD.Buff_ChangeBattleRoomCamBuff as named Easy
 * Save 3 properties, and reads them back in any order. The array serializer wraps this type's
 * static Instance.
 */
using UnityEngine;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "Size", "SourceKey"})]
	public class ES3UserType_MOD_Buff_ChangeBattleRoomCamBuff : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeBattleRoomCamBuff() : base(typeof(MOD.Buff_ChangeBattleRoomCamBuff))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_ChangeBattleRoomCamBuff)obj;
            // Size is saved as a single-precision float through the shared float serializer.
            writer.WriteProperty("Size", instance.Size, ES3Type_float.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_ChangeBattleRoomCamBuff)obj;
            // Only "Size" and "SourceKey" are recognized. Anything else is skipped, so the next
            // property is still read correctly.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "Size":
						instance.Size = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
                    case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Created with its parameterless constructor, then filled from the save.
            var instance = new MOD.Buff_ChangeBattleRoomCamBuff();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_ChangeBattleRoomCamBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeBattleRoomCamBuffArray() : base(typeof(MOD.Buff_ChangeBattleRoomCamBuff[]), ES3UserType_MOD_Buff_ChangeBattleRoomCamBuff.Instance)
		{
			Instance = this;
		}
	}
}
