/*
 * Saves and loads ItemEvent.Item_ConvertToGameBranchCheck with Easy Save 3; its only persisted
 * member is Check, a BaseBranchCheck. Both writing and reading hand Check's contents to
 * ES3UserType_BaseBranchCheck, so this type only names the property. The array type handles
 * Item_ConvertToGameBranchCheck[] through this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Check")]
    public class ES3UserType_ItemEvent_Item_ConvertToGameBranchCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_Item_ConvertToGameBranchCheck() : base(typeof(ItemEvent.Item_ConvertToGameBranchCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.Item_ConvertToGameBranchCheck)obj;
            
            // The nested serializer is reached through its static Instance, which must be set when
            // this runs. Check's own fields are laid out by that type, not here.
            writer.WriteProperty("Check", instance.Check, ES3UserType_BaseBranchCheck.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.Item_ConvertToGameBranchCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Check":
                        // Read<BaseBranchCheck> with the same serializer produces the value
                        // assigned to Check. If Check is absent from the data, the field keeps its
                        // previous value.
                        instance.Check = reader.Read<BaseBranchCheck>(ES3UserType_BaseBranchCheck.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.Item_ConvertToGameBranchCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_Item_ConvertToGameBranchCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_Item_ConvertToGameBranchCheckArray() : base(typeof(ItemEvent.Item_ConvertToGameBranchCheck[]), ES3UserType_ItemEvent_Item_ConvertToGameBranchCheck.Instance)
        {
            Instance = this;
        }
    }
}
