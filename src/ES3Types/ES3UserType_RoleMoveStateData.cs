/*
 * Lets Easy Save 3 store and restore RoleMoveStateData and arrays of it. The writer emits the move
 * type through the shared enum handler, the animation name as a string and the sound through the
 * SoundPlayData handler. The reader assigns the same fields by name. The array handler takes the
 * element handler's static Instance when it is constructed, so the element handler must exist
 * first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "MoveType", "Anim", "MoveSound" })]
    public class ES3UserType_RoleMoveStateData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleMoveStateData() : base(typeof(RoleMoveStateData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleMoveStateData)obj;
            writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
            writer.WriteProperty("Anim", instance.Anim, ES3Type_string.Instance);
            // MoveSound's inner layout is decided by its own handler, so changing that handler
            // changes what this property holds in the save.
            writer.WriteProperty("MoveSound", instance.MoveSound, ES3UserType_SoundPlayData.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleMoveStateData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "MoveType":
                        instance.MoveType = reader.Read<ERoleMoveType>(ES3Type_enum.Instance);
                        break;
                    case "Anim":
                        instance.Anim = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "MoveSound":
                        instance.MoveSound = reader.Read<SoundPlayData>(ES3UserType_SoundPlayData.Instance);
                        break;
                    // Skipping an unknown name consumes its value so the loop stays aligned. If
                    // the data has no "Anim", Anim keeps its prior value.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleMoveStateData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleMoveStateDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleMoveStateDataArray() : base(typeof(RoleMoveStateData[]), ES3UserType_RoleMoveStateData.Instance)
        {
            Instance = this;
        }
    }
}
