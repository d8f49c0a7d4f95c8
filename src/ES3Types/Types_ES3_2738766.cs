/*
 * Converts RoleLibraryData objects to and from Easy Save 3 data as named properties, and adds an
 * array type that reuses this type for each element. On save, WriteObject writes seven properties,
 * each with an ES3Type. On load, the overload that creates a new object hands it to the overload
 * that fills an existing one. Reading matches properties by name, so their order in the stream
 * does not matter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Key", "BaseData", "Experiences", "AvgHistorys", "RuleModuleClueDatas", "FakeEndings", "Fails"})]
	public class ES3UserType_RoleLibraryData : ES3ObjectType
	{
		// The constructor sets this field, so it stays null until this type has been built. The
		// array type below reads it as its element type when that array type is constructed.
		public static ES3Type Instance = null;

		public ES3UserType_RoleLibraryData() : base(typeof(global::RoleLibraryData)){ Instance = this; priority = 1;}
		
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleLibraryData)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("BaseData", instance.BaseData, ES3UserType_HeroRoleData.Instance);
			// Generic lists have no shared ES3Type field here, so each one is looked up through
			// the type manager by its closed generic type.
			writer.WriteProperty("Experiences", instance.Experiences, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ModuleExperienceData>)));
			writer.WriteProperty("AvgHistorys", instance.AvgHistorys, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::AvgModuleHistoryData>)));
			writer.WriteProperty("RuleModuleClueDatas", instance.RuleModuleClueDatas, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.RuleModuleClueRecord>)));
			writer.WriteProperty("FakeEndings", instance.FakeEndings, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Fails", instance.Fails, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleLibraryData)obj;
			// A property missing from the data is never assigned. The field keeps whatever the
			// instance already held, which is the constructor's value when the object was just
			// created.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BaseData":
						instance.BaseData = reader.Read<global::HeroRoleData>(ES3UserType_HeroRoleData.Instance);
						break;
					case "Experiences":
						instance.Experiences = reader.Read<System.Collections.Generic.List<global::ModuleExperienceData>>();
						break;
					case "AvgHistorys":
						instance.AvgHistorys = reader.Read<System.Collections.Generic.List<global::AvgModuleHistoryData>>();
						break;
					case "RuleModuleClueDatas":
						instance.RuleModuleClueDatas = reader.Read<System.Collections.Generic.List<MOD.RuleModuleClueRecord>>();
						break;
					case "FakeEndings":
						instance.FakeEndings = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Fails":
						instance.Fails = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						// Skipping a name that matches no case, such as a property RoleLibraryData
						// no longer has, lets the remaining properties still load.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::RoleLibraryData();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	public class ES3UserType_RoleLibraryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleLibraryDataArray() : base(typeof(global::RoleLibraryData[]), ES3UserType_RoleLibraryData.Instance)
		{
			Instance = this;
		}
	}
}
