/*
 * Stores the single integer Value of a MOD.Buff_ChanceCheck as one named property in Easy Save 3
 * data, and reads it back into an existing or newly created object.
 */
using UnityEngine;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "Value"})]
	public class ES3UserType_MOD_Buff_ChanceCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChanceCheck() : base(typeof(MOD.Buff_ChanceCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_ChanceCheck)obj;
            writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_ChanceCheck)obj;
            // Only "Value" is recognized. Any other property in the save is skipped, and a save
            // without "Value" leaves the field unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // With an empty property set, the returned object holds only its constructor defaults.
            var instance = new MOD.Buff_ChanceCheck();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_ChanceCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_MOD_Buff_ChanceCheck having been constructed before this line
		/// runs.
		/// </summary>
		public ES3UserType_MOD_Buff_ChanceCheckArray() : base(typeof(MOD.Buff_ChanceCheck[]), ES3UserType_MOD_Buff_ChanceCheck.Instance)
		{
			Instance = this;
		}
	}
}
