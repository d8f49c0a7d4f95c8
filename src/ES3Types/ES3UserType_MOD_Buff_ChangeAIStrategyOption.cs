/*
 * Serializes a MOD.Buff_ChangeAIStrategyOption for Easy Save 3. The flag, the strategy key, a list
 * of strategy key elements and the source key are written as named properties. Reading matches
 * each name back to its field. The second ReadObject creates the object and then fills it through
 * the first. The array type reuses this type's static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "UseSameKey", "StrategyKey", "BindingElements", "SourceKey"})]
	public class ES3UserType_MOD_Buff_ChangeAIStrategyOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeAIStrategyOption() : base(typeof(MOD.Buff_ChangeAIStrategyOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_ChangeAIStrategyOption)obj;
            writer.WriteProperty("UseSameKey", instance.UseSameKey, ES3Type_bool.Instance);
            writer.WriteProperty("StrategyKey", instance.StrategyKey, ES3Type_string.Instance);
            // BindingElements uses the serializer ES3TypeMgr returns for a list of
            // SetAIStrategyKeyOption.StrategyKeyElement, looked up on each write.
            writer.WriteProperty("BindingElements", instance.BindingElements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_ChangeAIStrategyOption)obj;
            // Properties can come in any order. Names not handled below are skipped so reading
            // continues with the next one.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "UseSameKey":
						instance.UseSameKey = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "StrategyKey":
						instance.StrategyKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    case "BindingElements":
						// The element type comes from the generic argument because no serializer
						// is passed.
						instance.BindingElements = reader.Read<System.Collections.Generic.List<GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement>>();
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
            // Fields absent from the save keep the values the parameterless constructor gives
            // them.
            var instance = new MOD.Buff_ChangeAIStrategyOption();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_ChangeAIStrategyOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeAIStrategyOptionArray() : base(typeof(MOD.Buff_ChangeAIStrategyOption[]), ES3UserType_MOD_Buff_ChangeAIStrategyOption.Instance)
		{
			Instance = this;
		}
	}
}
