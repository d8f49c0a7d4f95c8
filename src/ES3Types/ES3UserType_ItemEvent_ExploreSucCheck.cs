/*
 * Saves and loads ItemEvent.ExploreSucCheck with Easy Save 3 as seven named properties: two bool
 * flags, an int CheckValue, the nested EType TarType and the three enums also used by
 * ExploreRollCheck. WriteObject emits them in attribute order. The two-argument ReadObject fills
 * an existing object by name, and the one-argument ReadObject creates a fresh object and delegates
 * to it. The array type uses the element type's static Instance, so this type's constructor has to
 * run before the array type's.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("AnyDiceCheck", "CheckIsValue", "CheckValue", "TarType", "CheckAttr", "CheckSkillId", "CheckExtraId")]
    public class ES3UserType_ItemEvent_ExploreSucCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ExploreSucCheck() : base(typeof(ItemEvent.ExploreSucCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ExploreSucCheck)obj;
            
            // Every field is written on each save regardless of its value or of the flags, so a
            // loaded object gets back exactly the seven values that were stored.
            writer.WriteProperty("AnyDiceCheck", instance.AnyDiceCheck, ES3Type_bool.Instance);
            writer.WriteProperty("CheckIsValue", instance.CheckIsValue, ES3Type_bool.Instance);
            writer.WriteProperty("CheckValue", instance.CheckValue, ES3Type_int.Instance);
            writer.WriteProperty("TarType", instance.TarType, ES3Type_enum.Instance);
            writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
            writer.WriteProperty("CheckSkillId", instance.CheckSkillId, ES3Type_enum.Instance);
            writer.WriteProperty("CheckExtraId", instance.CheckExtraId, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.ExploreSucCheck)obj;
            // Each stored name is handled as it is met. If a name appeared twice, the later value
            // would win, because each case simply assigns.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "AnyDiceCheck":
                        instance.AnyDiceCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckIsValue":
                        instance.CheckIsValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckValue":
                        instance.CheckValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "TarType":
                        // TarType is read as the enum nested in ExploreSucCheck, which is separate
                        // from the EType nested in ClueNumCheck even though both go through
                        // ES3Type_enum.
                        instance.TarType = reader.Read<ItemEvent.ExploreSucCheck.EType>(ES3Type_enum.Instance);
                        break;
                    case "CheckAttr":
                        instance.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "CheckSkillId":
                        instance.CheckSkillId = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "CheckExtraId":
                        instance.CheckExtraId = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.ExploreSucCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ExploreSucCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ExploreSucCheckArray() : base(typeof(ItemEvent.ExploreSucCheck[]), ES3UserType_ItemEvent_ExploreSucCheck.Instance)
        {
            Instance = this;
        }
    }
}
