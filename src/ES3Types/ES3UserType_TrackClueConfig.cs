/*
 * Serialises TrackClueConfig for the ES3 serializer as five named properties and restores it from
 * them, with a companion array serializer. The two localisation fields are passed whatever
 * ES3UserType_LocalizationKeyData.Instance holds when the call runs, which is null until that
 * serializer's constructor has run. Reading is name-driven: each stored property is matched by its
 * key string and unknown keys are skipped.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"StageKey", "ClueKey", "IsAchievement", "Localization_Name", "Localization_Des"})]
	public class ES3UserType_TrackClueConfig : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TrackClueConfig() : base(typeof(global::TrackClueConfig))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TrackClueConfig)obj;
			
            #region Attributes
			writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
			// The key strings written here are the names stored in the save data, and ReadObject
			// must use identical strings for each value to be found again on load.
			writer.WriteProperty("IsAchievement", instance.IsAchievement, ES3Type_bool.Instance);
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationKeyData.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TrackClueConfig)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "StageKey":
						instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsAchievement":
						instance.IsAchievement = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Localization_Name":
						instance.Localization_Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Localization_Des":
						instance.Localization_Des = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
                }
            }
        }

        // Creates the object with its parameterless constructor first, so any field the stream
        // lacks keeps that constructor's value rather than a type default.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TrackClueConfig();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TrackClueConfigArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_TrackClueConfigArray() : base(typeof(global::TrackClueConfig[]), ES3UserType_TrackClueConfig.Instance)
        {
            Instance = this;
        }
    }
}
