/*
 * Serialises GamePlayTag.LoopDialogConfig as sixteen named properties. The first, Dialogs, is a
 * list of GamePlayEvent.BaseOption; the rest are the fifteen names and serialisers shared with
 * ES3UserType_GamePlayTag_BaseTagConfig. WriteObject emits the fields in a fixed order, and
 * ReadObject assigns them by name in whatever order the stored data uses. ReadObject<T>(reader)
 * creates the instance before delegating to that filling step. The array class below takes this
 * class's static Instance as its element serialiser.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "Dialogs", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit" })]
    public class ES3UserType_GamePlayTag_LoopDialogConfig : ES3ObjectType
    {
        public static ES3Type Instance;

        // Sets Instance to this object; any serialiser that reads
        // ES3UserType_GamePlayTag_LoopDialogConfig.Instance before this runs gets null.
        public ES3UserType_GamePlayTag_LoopDialogConfig() : base (typeof(GamePlayTag.LoopDialogConfig))
        {
            Instance = this;
            priority = 1;
        }

        // Keep each written name equal to its case label in ReadObject. A mismatch means the
        // stored value is skipped on load and the field keeps its default.
        protected override void WriteObject (object obj, ES3Writer writer)
        {
            var instance = (GamePlayTag.LoopDialogConfig)obj;
                        
            // Dialogs has no dedicated static serialiser here, so ES3TypeMgr supplies the one for
            // List<GamePlayEvent.BaseOption> on every write.
            writer.WriteProperty("Dialogs", instance.Dialogs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
            writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
            // TagChecks is also looked up through ES3TypeMgr, while the other fields below use
            // fixed static Instance serialisers.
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
            // Localization_ButtonName and Localization_ButtonDes share the LocalizationKeyData
            // serialiser and are told apart only by name.
            writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("ActionCostLimit", instance.ActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
        
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayTag.LoopDialogConfig)obj;
            // Only the names present in the stored data are visited. For example, data with just
            // Dialogs and IsCloseEnter sets those two fields and leaves the other fourteen as obj
            // had them.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Dialogs":
                        // Reading with no ES3Type argument lets the reader resolve the list
                        // serialiser from the generic type, the same one used on write.
                        instance.Dialogs = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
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
                    // Unrecognised names are skipped, so the reader moves past their values and
                    // stays on the next name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The parameterless constructor supplies the values of any fields the data does not
            // contain.
            var instance = new GamePlayTag.LoopDialogConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayTag_LoopDialogConfigArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Construction order matters: if built before ES3UserType_GamePlayTag_LoopDialogConfig,
        /// this array type gets a null element serialiser.
        /// </summary>
        public ES3UserType_GamePlayTag_LoopDialogConfigArray() : base(typeof(GamePlayTag.LoopDialogConfig[]), ES3UserType_GamePlayTag_LoopDialogConfig.Instance)
        {
            Instance = this;
        }
	}
}
