/*
 * Serializes MOD.FixedDiceResultData.FixedResultElement with Easy Save 3. It holds three bool
 * flags (IsAll, IncludeCustomSkill, IncludeCompare) and four enums (EHeroAttribute, EExploreSkill,
 * ERoleExtraAttribute and EDiceResult). All seven go through the shared bool and enum serializers,
 * and the generic argument of each Read call supplies the target enum type. The read switch
 * follows the write order but does not depend on it.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"IsAll", "Attribute", "Skill", "ExtraAttr", "IncludeCustomSkill", "FixedResult", "IncludeCompare"})]
    public class ES3UserType_MOD_FixedResultElement : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_FixedResultElement() : base(typeof(MOD.FixedDiceResultData.FixedResultElement))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.FixedDiceResultData.FixedResultElement)obj;
            
            writer.WriteProperty("IsAll", instance.IsAll, ES3Type_bool.Instance);
            // Attribute, Skill, ExtraAttr and FixedResult all share ES3Type_enum.Instance. The
            // concrete enum comes only from the field type on write and from the Read<T> argument
            // on read, so changing a field's enum type means updating both places.
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("IncludeCustomSkill", instance.IncludeCustomSkill, ES3Type_bool.Instance);
            writer.WriteProperty("FixedResult", instance.FixedResult, ES3Type_enum.Instance);
            writer.WriteProperty("IncludeCompare", instance.IncludeCompare, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.FixedDiceResultData.FixedResultElement)obj;
            // Suppose a saved element has IsAll true and FixedResult set, but no Attribute, Skill
            // or ExtraAttr. The loop sets those two fields and leaves the three enums at the
            // values the new instance was constructed with.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsAll":
                        instance.IsAll = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Attribute":
                        instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttr":
                        instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "IncludeCustomSkill":
                        instance.IncludeCustomSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "FixedResult":
                        instance.FixedResult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "IncludeCompare":
                        instance.IncludeCompare = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Builds the nested element type and hands it to the filling overload.
            var instance = new MOD.FixedDiceResultData.FixedResultElement();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_FixedResultElementArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Reads ES3UserType_MOD_FixedResultElement.Instance at construction, so the element
		/// serializer must already exist.
		/// </summary>
		public ES3UserType_MOD_FixedResultElementArray() : base(typeof(MOD.FixedDiceResultData.FixedResultElement[]), ES3UserType_MOD_FixedResultElement.Instance)
		{
			Instance = this;
		}
	}
}
