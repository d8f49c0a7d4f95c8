/*
 * Converts DesignRooBranchData objects to and from save data: an int Index, two bool flags, a list
 * of BaseBranchCheck items and a Node Transform. Plain values go through the built-in int and bool
 * serializers, and the list through whatever serializer the type manager holds for
 * List<BaseBranchCheck>. The Transform is written by reference. Reading fills a new or given
 * object property by property, and the array type reuses this serializer per element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"Index", "CanLoopActive", "IsJoinCheck", "Checks", "Node"})]
    public class ES3UserType_DesignRooBranchData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DesignRooBranchData() : base(typeof(global::DesignRooBranchData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DesignRooBranchData)obj;
            
            writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
            writer.WriteProperty("CanLoopActive", instance.CanLoopActive, ES3Type_bool.Instance);
            writer.WriteProperty("IsJoinCheck", instance.IsJoinCheck, ES3Type_bool.Instance);
            // The list serializer is looked up from the type manager on each write rather than
            // held in a field.
            writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
            // Node is written by reference rather than by its contents. The read below brings it
            // back with the Transform serializer.
            writer.WritePropertyByRef("Node", instance.Node);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DesignRooBranchData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Index":
                        instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CanLoopActive":
                        instance.CanLoopActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsJoinCheck":
                        instance.IsJoinCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Checks":
                        // No serializer is passed, so the reader picks one from the generic list
                        // type, which is the same closed type the writer looked up.
                        instance.Checks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
                        break;
                    case "Node":
                        instance.Node = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates the object with its parameterless constructor before reading, so any property
        // absent from the save keeps its constructor value.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DesignRooBranchData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DesignRooBranchDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DesignRooBranchDataArray() : base(typeof(global::DesignRooBranchData[]), ES3UserType_DesignRooBranchData.Instance)
        {
            Instance = this;
        }
    }
}
