/*
 * Converts GamePlayEvent.TimeLine.HeadIconDialogData objects, and arrays of them, to and from Easy
 * Save 3 data. HeadImage is a Sprite written by reference, and HeadDir is an ERoleDir enum written
 * through the shared enum converter. ReadObject<T>(reader) creates the object and then fills it
 * through the name-matching overload.
 */
using UnityEngine;
using GamePlayEvent_TimeLine_HeadIconDialogData = global::GamePlayEvent.TimeLine.HeadIconDialogData;
using ERoleDir = global::ERoleDir;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"HeadImage", "HeadDir"})]
    public class ES3UserType_GamePlayEvent_TimeLine_HeadIconDialogData : ES3ObjectType
    {
        // Set by the constructor and read by the array converter below as its element type.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_HeadIconDialogData() : base(typeof(GamePlayEvent.TimeLine.HeadIconDialogData))
        {
            Instance = this;
            // Priority 1 ranks this converter above any priority-0 converter for
            // HeadIconDialogData.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.HeadIconDialogData)obj;
            
            // The sprite is saved as a reference to the asset rather than its contents, and
            // ES3Type_Sprite resolves it on load.
            writer.WritePropertyByRef("HeadImage", instance.HeadImage);
            writer.WriteProperty("HeadDir", instance.HeadDir, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.HeadIconDialogData)obj;
            // Properties are handled in saved order. A name without a case is skipped, and a field
            // without a property keeps its value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "HeadImage":
                        instance.HeadImage = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
                        break;
                    case "HeadDir":
                        instance.HeadDir = reader.Read<global::ERoleDir>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Fields absent from the data keep the values set by the parameterless constructor.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.HeadIconDialogData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_HeadIconDialogDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element converter's static Instance here, so that converter has to be
        /// constructed first.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_HeadIconDialogDataArray() : base(typeof(GamePlayEvent.TimeLine.HeadIconDialogData[]), ES3UserType_GamePlayEvent_TimeLine_HeadIconDialogData.Instance)
        {
            Instance = this;
        }
    }
}
