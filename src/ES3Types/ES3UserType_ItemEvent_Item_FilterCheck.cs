/*
 * Saves and loads ItemEvent.Item_FilterCheck with Easy Save 3 as seven named properties. They are
 * the nested EFilterType FilterType, three filter objects handled by the BattleSkillEvent filter
 * user types, a MOD.ECompareType and int comparison pair, and the SceneAddFilter list of
 * Game.BattleRole. Writing emits every property in attribute order whatever FilterType holds.
 * Reading assigns them by name and skips other names. The array type handles Item_FilterCheck[]
 * through this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("FilterType", "RoleFilter", "SelfItemFilter", "SelfTraitFilter", "CompareType", "CompareValue", "SceneAddFilter")]
    public class ES3UserType_ItemEvent_Item_FilterCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_Item_FilterCheck() : base(typeof(ItemEvent.Item_FilterCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.Item_FilterCheck)obj;
            
            writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
            // The three filter objects are handed to their own user types through static Instance
            // fields, which must all be set before this write. Their internals are written by
            // those types, not here.
            writer.WriteProperty("RoleFilter", instance.RoleFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
            writer.WriteProperty("SelfItemFilter", instance.SelfItemFilter, ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
            writer.WriteProperty("SelfTraitFilter", instance.SelfTraitFilter, ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            // SceneAddFilter has no dedicated serializer field here, so the list's serializer is
            // looked up from ES3TypeMgr by its Type on each write.
            writer.WriteProperty("SceneAddFilter", instance.SceneAddFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.BattleRole>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.Item_FilterCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "FilterType":
                        instance.FilterType = reader.Read<ItemEvent.Item_FilterCheck.EFilterType>(ES3Type_enum.Instance);
                        break;
                    case "RoleFilter":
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
                        // Read is called without an explicit serializer, so the serializer comes
                        // from the generic List<Game.BattleRole> argument, matching the lookup
                        // used when writing.
                        instance.SceneAddFilter = reader.Read<System.Collections.Generic.List<Game.BattleRole>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields absent from the data keep what Item_FilterCheck's constructor assigned; for
            // example, data written without SceneAddFilter leaves that field unchanged.
            var instance = new ItemEvent.Item_FilterCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_Item_FilterCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_Item_FilterCheckArray() : base(typeof(ItemEvent.Item_FilterCheck[]), ES3UserType_ItemEvent_Item_FilterCheck.Instance)
        {
            Instance = this;
        }
    }
}
