/*
 * Serializes MOD.Career_FilterCheck for Easy Save 3, plus an array form. Three of its eight
 * properties are nested filter objects, and these are written and read through other user-type
 * serializers' static Instance fields. Those serializers must therefore be constructed before any
 * save or load of this type. Reading is name-driven: each recognised key overwrites one field and
 * any other key is skipped. The no-argument ReadObject supplies a new object to the populating
 * overload.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "FilterType", "RoleFilter", "SelfItemFilter", "SelfTraitFilter", "CompareType", "CompareValue", "SceneAddFilter", "Id"})]
    public class ES3UserType_MOD_Career_FilterCheck : ES3ObjectType
    {
        // Set by the constructor; ES3UserType_MOD_Career_FilterCheckArray reads it when it is
        // built.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_FilterCheck() : base(typeof(MOD.Career_FilterCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_FilterCheck)obj;
            
            writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
            // The three filter properties take their serializer from another user type's static
            // Instance, read at call time rather than cached here. If that type has not been
            // constructed, the value passed is null.
            writer.WriteProperty("RoleFilter", instance.RoleFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
            writer.WriteProperty("SelfItemFilter", instance.SelfItemFilter, ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
            writer.WriteProperty("SelfTraitFilter", instance.SelfTraitFilter, ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            // CompareValue is a plain int. Enum properties all share ES3Type_enum, and the read
            // side's type argument picks the concrete enum.
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            // The list of Game.BattleRole is resolved through the type manager on write. The read
            // of "SceneAddFilter" relies on the generic argument alone.
            writer.WriteProperty("SceneAddFilter", instance.SceneAddFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.BattleRole>)));
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_FilterCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                // Keys are matched with a case-sensitive string switch. Saved data with
                // "roleFilter" or an older name falls to default and leaves RoleFilter at its
                // prior value.
                switch(propertyName)
                {
                    
                    case "FilterType":
                        instance.FilterType = reader.Read<MOD.Career_FilterCheck.EFilterType>(ES3Type_enum.Instance);
                        break;
                    case "RoleFilter":
                        // The read uses the same serializer instance as the write, so the stored
                        // shape of the filter must match that serializer on both sides.
                        instance.RoleFilter = reader.Read<BattleSkillEvent.BattleRoleFilter>(ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
                        break;
                    case "SelfItemFilter":
                        instance.SelfItemFilter = reader.Read<BattleSkillEvent.BattleItemFilter>(ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
                        break;
                    case "SelfTraitFilter":
                        instance.SelfTraitFilter = reader.Read<BattleSkillEvent.BattleTraitFilter>(ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SceneAddFilter":
                        instance.SceneAddFilter = reader.Read<System.Collections.Generic.List<Game.BattleRole>>();
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skipping instead of failing lets data that carries properties unknown here
                    // still load the known ones.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A fresh object whose field initialisers act as defaults for every key absent from
            // the data.
            var instance = new MOD.Career_FilterCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_FilterCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This must be constructed after ES3UserType_MOD_Career_FilterCheck, or the element
		/// serializer passed to the base is null.
		/// </summary>
		public ES3UserType_MOD_Career_FilterCheckArray() : base(typeof(MOD.Career_FilterCheck[]), ES3UserType_MOD_Career_FilterCheck.Instance)
		{
			Instance = this;
		}
	}
}
