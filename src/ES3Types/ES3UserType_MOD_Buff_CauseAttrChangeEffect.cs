/*
 * Maps a MOD.Buff_CauseAttrChangeEffect to and from Easy Save 3 data as eleven named properties:
 * five booleans, three enums, two lists of buff options and a string key. WriteObject writes them
 * in the same order as the ES3Properties list. The first ReadObject fills an existing object by
 * property name, and the second creates one and delegates to it. The option lists go through
 * whatever serializer ES3TypeMgr returns for their list type. The array class wraps the element
 * serializer's static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "CheckAttr", "Attribute", "Skill", "ExtraAttr", "CheckIsAddValue", "CheckTarget", "IsAlly", "IncludeSelf", "SuccessOpts", "FailOpts", "SourceKey"})]
	public class ES3UserType_MOD_Buff_CauseAttrChangeEffect : ES3ObjectType
	{
		// Set by the constructor. The array type below reads it when it is built.
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_CauseAttrChangeEffect() : base(typeof(MOD.Buff_CauseAttrChangeEffect))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_CauseAttrChangeEffect)obj;
            writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_bool.Instance);
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("CheckIsAddValue", instance.CheckIsAddValue, ES3Type_bool.Instance);
            writer.WriteProperty("CheckTarget", instance.CheckTarget, ES3Type_bool.Instance);
            writer.WriteProperty("IsAlly", instance.IsAlly, ES3Type_bool.Instance);
            writer.WriteProperty("IncludeSelf", instance.IncludeSelf, ES3Type_bool.Instance);
            // The list serializer is looked up by type on every write. SuccessOpts and FailOpts
            // share the same list type and therefore the same lookup.
            writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
            writer.WriteProperty("FailOpts", instance.FailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_CauseAttrChangeEffect)obj;
            // Each property is read in file order. An unrecognized name is consumed with
            // reader.Skip so the loop stays aligned on the next property.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "CheckAttr":
						instance.CheckAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "Attribute":
						// The generic argument names the concrete enum, because one
						// ES3Type_enum.Instance serves every enum field here.
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
                    case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
                    case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
                    case "CheckIsAddValue":
						instance.CheckIsAddValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
						// No serializer is passed here, so the reader resolves one from the
						// generic list type.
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
            // Built with the parameterless constructor, so a property missing from the save keeps
            // whatever that constructor sets.
            var instance = new MOD.Buff_CauseAttrChangeEffect();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_CauseAttrChangeEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_CauseAttrChangeEffectArray() : base(typeof(MOD.Buff_CauseAttrChangeEffect[]), ES3UserType_MOD_Buff_CauseAttrChangeEffect.Instance)
		{
			Instance = this;
		}
	}
}
