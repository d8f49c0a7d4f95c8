/*
 * Serializes a MOD.Buff_CauseBuffChangeEffect for Easy Save 3 as nine named properties: a buff id,
 * a buff effect enum, target flags, success and failure option lists, and a source key. Writing
 * follows the ES3Properties order. Reading accepts the properties in any order and skips names it
 * does not know. The array serializer below is built from this type's static Instance, so this
 * type has to be constructed first.
 */
using UnityEngine;
using System.Collections.Generic;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "CheckBuff", "BuffId", "BuffEffectType", "CheckTarget", "IsAlly", "IncludeSelf", "SuccessOpts", "FailOpts", "SourceKey"})]
	public class ES3UserType_MOD_Buff_CauseBuffChangeEffect : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_CauseBuffChangeEffect() : base(typeof(MOD.Buff_CauseBuffChangeEffect))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_CauseBuffChangeEffect)obj;
            writer.WriteProperty("CheckBuff", instance.CheckBuff, ES3Type_bool.Instance);
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            // Enums are written through the shared enum serializer. The concrete enum type comes
            // back only from the generic argument used when reading.
            writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
            writer.WriteProperty("CheckTarget", instance.CheckTarget, ES3Type_bool.Instance);
            writer.WriteProperty("IsAlly", instance.IsAlly, ES3Type_bool.Instance);
            writer.WriteProperty("IncludeSelf", instance.IncludeSelf, ES3Type_bool.Instance);
            // The option lists are delegated to the serializer registered for
            // List<MOD.BaseBuffOption>. Each element is therefore saved by whatever type handles
            // it there.
            writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
            writer.WriteProperty("FailOpts", instance.FailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_CauseBuffChangeEffect)obj;
            // Example: a save containing only "BuffId" and "SourceKey" sets those two fields and
            // leaves the other seven as they were on the object passed in.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "CheckBuff":
						instance.CheckBuff = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "BuffEffectType":
						instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
						break;
                    case "CheckTarget":
						instance.CheckTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "IsAlly":
						instance.IsAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "IncludeSelf":
						instance.IncludeSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "SuccessOpts":
						// No explicit serializer is given, so the reader picks one for the list
						// type itself.
						instance.SuccessOpts = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
						break;
                    case "FailOpts":
						instance.FailOpts = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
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
            // The new object starts from its parameterless constructor before the saved values are
            // applied.
            var instance = new MOD.Buff_CauseBuffChangeEffect();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_CauseBuffChangeEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance at construction time. That value is null if
		/// the element type has not been built yet.
		/// </summary>
		public ES3UserType_MOD_Buff_CauseBuffChangeEffectArray() : base(typeof(MOD.Buff_CauseBuffChangeEffect[]), ES3UserType_MOD_Buff_CauseBuffChangeEffect.Instance)
		{
			Instance = this;
		}
	}
}
