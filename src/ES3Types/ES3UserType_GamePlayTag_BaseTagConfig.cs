/*
 * Maps GamePlayTag.BaseTagConfig to and from Easy Save 3 data as fifteen named properties.
 * WriteObject emits each field with the ES3Type that handles its format, and ReadObject walks
 * whatever property names the stored data holds, assigning matching fields and skipping the rest.
 * ReadObject<T>(reader) builds a fresh instance and hands it to the filling overload. Nested
 * values such as TaskChainCheck, NeedItems and ActionCostLimit go through other user types' static
 * Instance fields, so those types must already be constructed when this one writes or reads.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's code stripping from removing this class.
    /// </summary>
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit" })]
    public class ES3UserType_GamePlayTag_BaseTagConfig : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayTag_BaseTagConfig() : base (typeof(GamePlayTag.BaseTagConfig))
        {
            Instance = this;
            priority = 1;
        }

        // The property names written here are the keys ReadObject switches on. Renaming one side
        // without the other sends stored values of that field to the default branch, where they
        // are skipped.
        protected override void WriteObject (object obj, ES3Writer writer)
        {
            var instance = (GamePlayTag.BaseTagConfig)obj;
                        
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
            writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
            // The list serialiser is looked up through ES3TypeMgr on every write rather than held
            // in a static field, because no user type for List<BaseBranchCheck> is referenced
            // here.
            writer.WriteProperty("TagChecks", instance.TagChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
            writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
            writer.WriteProperty("TaskChainCheck", instance.TaskChainCheck, ES3UserType_TaskChainCheck.Instance);
            writer.WriteProperty("NeedItems", instance.NeedItems, ES3UserType_MOD_NameToIdList.Instance);
            writer.WriteProperty("Localization_ButtonDes", instance.Localization_ButtonDes, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("IsNoAwakeOpen", instance.IsNoAwakeOpen, ES3Type_bool.Instance);
            writer.WriteProperty("IsNoTitleShow", instance.IsNoTitleShow, ES3Type_bool.Instance);
            writer.WriteProperty("UseNormalLocOnLocked", instance.UseNormalLocOnLocked, ES3Type_bool.Instance);
            writer.WriteProperty("IsDouble", instance.IsDouble, ES3Type_bool.Instance);
            writer.WriteProperty("IsStageRest", instance.IsStageRest, ES3Type_bool.Instance);
            // Localization_ButtonDes and Localization_ButtonName use the same LocalizationKeyData
            // serialiser; only the property name tells them apart in the saved data.
            writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("ActionCostLimit", instance.ActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
        
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayTag.BaseTagConfig)obj;
            // For example, data holding IsDouble and an unknown name sets IsDouble, skips the
            // other value, and leaves every other field as it was on obj.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsCloseEnter":
                        instance.IsCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TagChecks":
                        // With no ES3Type argument, the reader resolves the serialiser from the
                        // generic List<BaseBranchCheck> type, which matches the lookup used on
                        // write.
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
                    // Skipping consumes the value of an unrecognised property, so the loop stays
                    // aligned on the next name. A name that appears twice is assigned twice, and
                    // the later value wins.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Needs the parameterless BaseTagConfig constructor; any field not present in the data
        // keeps what that constructor sets.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayTag.BaseTagConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayTag_BaseTagConfigArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Relies on ES3UserType_GamePlayTag_BaseTagConfig.Instance being set already; if
        /// constructed before that class, this array type receives a null element type.
        /// </summary>
        public ES3UserType_GamePlayTag_BaseTagConfigArray() : base(typeof(GamePlayTag.BaseTagConfig[]), ES3UserType_GamePlayTag_BaseTagConfig.Instance)
        {
            Instance = this;
        }
	}
}
