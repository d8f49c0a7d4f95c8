/*
 * Saves and loads BattleTraitFilter.SelfTraitFilterData for ES3, with one named property per
 * field. Writing emits FilterType, TraitId, TraitTypes, TraitState and Not in that order. Reading
 * walks whatever names the save holds, assigns the matching fields and skips the rest. The
 * companion array type serializes arrays of the same data by reusing the element serializer's
 * static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("FilterType", "TraitId", "TraitTypes", "TraitState", "Not")]
    public class ES3UserType_BattleSkillEvent_SelfTraitFilterData : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The base receives the handled type, and the constructor publishes itself as the static
        /// Instance that other serializers and the array type below read.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SelfTraitFilterData() : base(typeof(BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var filterData = (BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData)obj;
            writer.WriteProperty("FilterType", filterData.FilterType, ES3Type_enum.Instance);
            writer.WriteProperty("TraitId", filterData.TraitId, ES3Type_int.Instance);
            // The list has no dedicated serializer here, so its ES3 type is looked up from the
            // closed generic type each time an object is written.
            writer.WriteProperty("TraitTypes", filterData.TraitTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ETraitType>)));
            writer.WriteProperty("TraitState", filterData.TraitState, ES3Type_enum.Instance);
            writer.WriteProperty("Not", filterData.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var filterData = (BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData)obj;
            // Properties are matched by name, so their order in the save does not matter; a save
            // lacking a name leaves that field at its current value.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "FilterType":
                        filterData.FilterType = reader.Read<BattleSkillEvent.BattleTraitFilter.ETraitFilterType>(ES3Type_enum.Instance);
                        break;
                    case "TraitId":
                        filterData.TraitId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "TraitTypes":
                        filterData.TraitTypes = reader.Read<System.Collections.Generic.List<MOD.ETraitType>>();
                        break;
                    case "TraitState":
                        filterData.TraitState = reader.Read<ETraitState>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        filterData.Not = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Unknown names, such as a property with no matching field, are skipped so
                        // the rest of the object still loads.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields start from their initializers, so a save without TraitTypes yields an empty
            // list and one without TraitState yields ETraitState.None.
            var filterData = new BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData();
            ReadObject<T>(reader, filterData);
            return filterData;
        }
    }

    public class ES3UserType_BattleSkillEvent_SelfTraitFilterDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element serializer's Instance to the base, so that serializer's constructor
        /// must have run first, or the element type passed here is null.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SelfTraitFilterDataArray() : base(typeof(BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData[]), ES3UserType_BattleSkillEvent_SelfTraitFilterData.Instance)
        {
            Instance = this;
        }
    }
}
