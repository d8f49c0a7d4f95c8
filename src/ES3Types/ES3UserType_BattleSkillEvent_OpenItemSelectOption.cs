/*
 * Saves and loads OpenItemSelectOption through Easy Save with four named properties: the filter
 * list, the item type enum and two flags. Reading matches each stored name to its field and skips
 * unknown names. The array type wraps this type's Instance for arrays of the option.
 */
using System.Collections.Generic;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute names the
    /// four serialized members.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ItemFilterList", "ItemType", "IsSkillConsume", "IsNoCost")]
    public class ES3UserType_BattleSkillEvent_OpenItemSelectOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_OpenItemSelectOption() : base(typeof(BattleSkillEvent.OpenItemSelectOption))
        {
            // Instance is replaced on every construction and is read by the array type's
            // constructor.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.OpenItemSelectOption)obj;

            // The filter list is written with the ES3 type resolved for a list of the nested
            // ItemFilterData type.
            writer.WriteProperty("ItemFilterList", instance.ItemFilterList,
                ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>)));
            // The item type goes through the generic enum type.
            writer.WriteProperty("ItemType", instance.ItemType, ES3Type_enum.Instance);
            writer.WriteProperty("IsSkillConsume", instance.IsSkillConsume, ES3Type_bool.Instance);
            writer.WriteProperty("IsNoCost", instance.IsNoCost, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.OpenItemSelectOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ItemFilterList":
                        instance.ItemFilterList = reader.Read<List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>>();
                        break;
                    case "ItemType":
                        // Read back as MOD.EItemType through the same enum type used for writing.
                        instance.ItemType = reader.Read<MOD.EItemType>(ES3Type_enum.Instance);
                        break;
                    case "IsSkillConsume":
                        instance.IsSkillConsume = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsNoCost":
                        instance.IsNoCost = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Names not listed above are skipped, so extra or renamed keys leave the
                        // field unchanged.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is created and filled; properties absent from the data keep their field
            // defaults.
            var instance = new BattleSkillEvent.OpenItemSelectOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_OpenItemSelectOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses the element type's Instance as it is when this constructor runs, so the element
        /// type must be constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_OpenItemSelectOptionArray() : base(typeof(BattleSkillEvent.OpenItemSelectOption[]),
            ES3UserType_BattleSkillEvent_OpenItemSelectOption.Instance)
        {
            Instance = this;
        }
    }
}
