/*
 * Serialises GamePlayTag.ItemTagConfig as sixteen named properties. The first, CanUseItems, is a
 * list of the nested UseItemActionData type; the rest are the same fifteen names and serialisers
 * that ES3UserType_GamePlayTag_BaseTagConfig uses. WriteObject emits them in a fixed order, and
 * ReadObject accepts them in any order by switching on each stored name. ReadObject<T>(reader)
 * creates the instance with its parameterless constructor and delegates to the filling overload.
 * The array type wraps this class's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "CanUseItems", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit" })]
    public class ES3UserType_GamePlayTag_ItemTagConfig : ES3ObjectType
    {
        public static ES3Type Instance;

        // Stores this object in Instance so that the array type below, and any other serialiser
        // that refers to ItemTagConfig, can reach it.
        public ES3UserType_GamePlayTag_ItemTagConfig() : base (typeof(GamePlayTag.ItemTagConfig))
        {
            Instance = this;
            priority = 1;
        }

        // Each WriteProperty pairs a name with the serialiser for its value. The names must match
        // ReadObject's case labels exactly, since a stored name without a case is skipped on load.
        protected override void WriteObject (object obj, ES3Writer writer)
        {
            var instance = (GamePlayTag.ItemTagConfig)obj;
                        
            // The serialiser for List<GamePlayTag.ItemTagConfig.UseItemActionData> is fetched from
            // ES3TypeMgr on each write instead of from a static field.
            writer.WriteProperty("CanUseItems", instance.CanUseItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayTag.ItemTagConfig.UseItemActionData>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
            writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
            writer.WriteProperty("TagChecks", instance.TagChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
            writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
            // TaskChainCheck, NeedItems and the two localization keys rely on other user types'
            // static Instance fields. If one of those classes is not yet constructed, the call
            // receives null for that serialiser.
            writer.WriteProperty("TaskChainCheck", instance.TaskChainCheck, ES3UserType_TaskChainCheck.Instance);
            writer.WriteProperty("NeedItems", instance.NeedItems, ES3UserType_MOD_NameToIdList.Instance);
            writer.WriteProperty("Localization_ButtonDes", instance.Localization_ButtonDes, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("IsNoAwakeOpen", instance.IsNoAwakeOpen, ES3Type_bool.Instance);
            writer.WriteProperty("IsNoTitleShow", instance.IsNoTitleShow, ES3Type_bool.Instance);
            writer.WriteProperty("UseNormalLocOnLocked", instance.UseNormalLocOnLocked, ES3Type_bool.Instance);
            writer.WriteProperty("IsDouble", instance.IsDouble, ES3Type_bool.Instance);
            writer.WriteProperty("IsStageRest", instance.IsStageRest, ES3Type_bool.Instance);
            writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("ActionCostLimit", instance.ActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
        
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayTag.ItemTagConfig)obj;
            // Only the names present in the stored data are visited, so data lacking CanUseItems
            // loads with that field left as obj had it.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CanUseItems":
                        // Read without an ES3Type argument resolves the list serialiser from the
                        // generic type, the same type ES3TypeMgr looked up when writing.
                        instance.CanUseItems = reader.Read<System.Collections.Generic.List<GamePlayTag.ItemTagConfig.UseItemActionData>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsCloseEnter":
                        instance.IsCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TagChecks":
                        instance.TagChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
                        break;
                    case "ClueKey":
                        instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "TaskChainCheck":
                        instance.TaskChainCheck = reader.Read<TaskChainCheck>(ES3UserType_TaskChainCheck.Instance);
                        break;
                    case "NeedItems":
                        instance.NeedItems = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
                        break;
                    case "Localization_ButtonDes":
                        instance.Localization_ButtonDes = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "IsNoAwakeOpen":
                        instance.IsNoAwakeOpen = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsNoTitleShow":
                        instance.IsNoTitleShow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "UseNormalLocOnLocked":
                        instance.UseNormalLocOnLocked = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsDouble":
                        instance.IsDouble = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsStageRest":
                        instance.IsStageRest = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Localization_ButtonName":
                        instance.Localization_ButtonName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "Button_IconTip":
                        instance.Button_IconTip = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "ActionCostLimit":
                        instance.ActionCostLimit = reader.Read<MOD.ActionCostLimitData>(ES3UserType_MOD_ActionCostLimitData.Instance);
                        break;
                    // Skip advances past the value of an unrecognised name; without it, the next
                    // loop step would start inside that value. For example, a stored property
                    // named Extra is passed over and every known field still loads.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields missing from the data keep the values that ItemTagConfig's parameterless
            // constructor gives them.
            var instance = new GamePlayTag.ItemTagConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayTag_ItemTagConfigArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// If ES3UserType_GamePlayTag_ItemTagConfig has not been constructed yet, its Instance is
        /// null when passed here as the element type.
        /// </summary>
        public ES3UserType_GamePlayTag_ItemTagConfigArray() : base(typeof(GamePlayTag.ItemTagConfig[]), ES3UserType_GamePlayTag_ItemTagConfig.Instance)
        {
            Instance = this;
        }
	}
}
