/*
 * Serialises GamePlayTag.JudgeTagConfig as nineteen named properties. Four are lists of
 * GamePlayEvent.BaseOption named SucOpt, FailOpt, CreatSucOpt and CreatFailOpt; the other fifteen
 * use the names and serialisers shared with ES3UserType_GamePlayTag_BaseTagConfig. WriteObject
 * writes them in a fixed order, and ReadObject fills fields by matching whatever names the stored
 * data contains, skipping the rest. ReadObject<T>(reader) constructs the instance and routes it
 * through the filling overload. The array class depends on this class's static Instance being set
 * before it is built.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps Unity's code stripping from removing this class.
    /// </summary>
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "SucOpt", "FailOpt", "CreatSucOpt", "CreatFailOpt", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit" })]
    public class ES3UserType_GamePlayTag_JudgeTagConfig : ES3ObjectType
    {
        public static ES3Type Instance;

        // The constructor publishes this object through Instance, and the array type and other
        // serialisers read that field to reach it.
        public ES3UserType_GamePlayTag_JudgeTagConfig() : base (typeof(GamePlayTag.JudgeTagConfig))
        {
            Instance = this;
            priority = 1;
        }

        // The four option lists share one element type but are written under separate names, so
        // ReadObject can route each one back to its own field.
        protected override void WriteObject (object obj, ES3Writer writer)
        {
            var instance = (GamePlayTag.JudgeTagConfig)obj;
                        
            // ES3TypeMgr is asked for the List<GamePlayEvent.BaseOption> serialiser once per list,
            // which is four times in each call.
            writer.WriteProperty("SucOpt", instance.SucOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("FailOpt", instance.FailOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("CreatSucOpt", instance.CreatSucOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("CreatFailOpt", instance.CreatFailOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            // From here on, the names, order and serialisers match
            // ES3UserType_GamePlayTag_BaseTagConfig.WriteObject, so these fields are stored the
            // same way for both types.
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
            writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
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
            writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("ActionCostLimit", instance.ActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
        
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayTag.JudgeTagConfig)obj;
            // For example, data containing FailOpt and then SucOpt sets both lists despite the
            // reversed order, since each name is matched on its own. A name that occurs twice is
            // assigned twice, and the later value wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SucOpt":
                        // The lists are read without an ES3Type argument, so the reader resolves
                        // the serialiser from List<GamePlayEvent.BaseOption>, the same type looked
                        // up on write.
                        instance.SucOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "FailOpt":
                        instance.FailOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "CreatSucOpt":
                        instance.CreatSucOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "CreatFailOpt":
                        instance.CreatFailOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    // The shared config fields follow, read with the same serialisers used when
                    // writing.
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
                    // Skip consumes the value of any name without a case, keeping the loop aligned
                    // on the next name. A field renamed only in WriteObject would land here and
                    // never be loaded.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Any field absent from the data keeps the value set by JudgeTagConfig's parameterless
            // constructor.
            var instance = new GamePlayTag.JudgeTagConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayTag_JudgeTagConfigArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Takes its element serialiser from ES3UserType_GamePlayTag_JudgeTagConfig.Instance, which
        /// is null until that class has been constructed.
        /// </summary>
        public ES3UserType_GamePlayTag_JudgeTagConfigArray() : base(typeof(GamePlayTag.JudgeTagConfig[]), ES3UserType_GamePlayTag_JudgeTagConfig.Instance)
        {
            Instance = this;
        }
	}
}
