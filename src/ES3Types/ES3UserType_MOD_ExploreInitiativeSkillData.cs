/*
 * Persists MOD.ExploreInitiativeSkillData with Easy Save 3. It stores an int Id, localized Name
 * and Des keys, a texture reference, lists of display checks and options, and an editor sheet key
 * string. Scalar and user types go through their static serializer instances, while the two lists
 * are typed through ES3TypeMgr. Loading either fills an object the caller supplies or creates a
 * new one and fills it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Id", "Name", "Des", "Sprite", "DisplayChecks", "Opts", "EditorSheetKey"})]
    public class ES3UserType_MOD_ExploreInitiativeSkillData : ES3ObjectType
    {
        // Set in the constructor so the array serializer can pick up this instance as its element
        // type.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_ExploreInitiativeSkillData() : base(typeof(MOD.ExploreInitiativeSkillData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.ExploreInitiativeSkillData)obj;
            
            // Name and Des share one serializer because both hold
            // LocalizationExploreInitiativeSkillKeyData values.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationExploreInitiativeSkillKeyData.Instance);
            writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationExploreInitiativeSkillKeyData.Instance);
            writer.WriteProperty("Sprite", instance.Sprite, ES3UserType_TextureResourceReference.Instance);
            // Looked up by the closed list type. The read side calls Read without a serializer
            // argument and lets the reader resolve the same list type from the generic argument.
            writer.WriteProperty("DisplayChecks", instance.DisplayChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillCheck>)));
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
            writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.ExploreInitiativeSkillData)obj;
            // Suppose the saved data holds Id, Name and an extra property X. The loop assigns Id
            // and Name and calls Skip for X. It leaves Des, Sprite, DisplayChecks, Opts and
            // EditorSheetKey at whatever the instance already held.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Name":
                        instance.Name = reader.Read<LocalizationExploreInitiativeSkillKeyData>(ES3UserType_LocalizationExploreInitiativeSkillKeyData.Instance);
                        break;
                    case "Des":
                        instance.Des = reader.Read<LocalizationExploreInitiativeSkillKeyData>(ES3UserType_LocalizationExploreInitiativeSkillKeyData.Instance);
                        break;
                    case "Sprite":
                        instance.Sprite = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "DisplayChecks":
                        instance.DisplayChecks = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillCheck>>();
                        break;
                    case "Opts":
                        instance.Opts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
                        break;
                    case "EditorSheetKey":
                        instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		// The object comes from its parameterless constructor, so any field missing from the save
		// keeps that constructor's default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new MOD.ExploreInitiativeSkillData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_ExploreInitiativeSkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer's Instance is captured here at construction time, so
		/// ES3UserType_MOD_ExploreInitiativeSkillData must already exist or null is passed.
		/// </summary>
		public ES3UserType_MOD_ExploreInitiativeSkillDataArray() : base(typeof(MOD.ExploreInitiativeSkillData[]), ES3UserType_MOD_ExploreInitiativeSkillData.Instance)
		{
			Instance = this;
		}
	}
}
