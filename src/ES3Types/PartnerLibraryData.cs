/*
 * Same scheme for PartnerLibraryData: WriteObject stores ten named fields, the ReadObject
 * overloads assign them back by name and skip unknown names, and an array type reuses the element
 * serializer. BaseData nests a HeroRoleData through that type's own serializer, so its stored
 * format is defined there.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;
#pragma warning disable 618
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Unlock", "ModuleKey", "ExtraItems", "Key", "BaseData", "Experiences", "AvgHistorys", "RuleModuleClueDatas", "FakeEndings", "Fails"})]
	public class ES3UserType_PartnerLibraryData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Publishing this object through Instance is what lets the array type below pick it up as
		// its element serializer.
		public ES3UserType_PartnerLibraryData() : base(typeof(global::PartnerLibraryData)){ Instance = this; priority = 1;}

		
		// Writes the fields in attribute order; every list, including the string lists FakeEndings
		// and Fails, resolves its serializer through ES3TypeMgr on each write.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::PartnerLibraryData)obj;
			
			writer.WriteProperty("Unlock", instance.Unlock, ES3Type_bool.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("ExtraItems", instance.ExtraItems, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("BaseData", instance.BaseData, ES3UserType_HeroRoleData.Instance);
			writer.WriteProperty("Experiences", instance.Experiences, ES3TypeMgr.GetES3Type(typeof(List<global::ModuleExperienceData>)));
			writer.WriteProperty("AvgHistorys", instance.AvgHistorys, ES3TypeMgr.GetES3Type(typeof(List<global::AvgModuleHistoryData>)));
			writer.WriteProperty("RuleModuleClueDatas", instance.RuleModuleClueDatas, ES3TypeMgr.GetES3Type(typeof(List<MOD.RuleModuleClueRecord>)));
			writer.WriteProperty("FakeEndings", instance.FakeEndings, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("Fails", instance.Fails, ES3TypeMgr.GetES3Type(typeof(List<string>)));
		}

		
		// Matches stored names to fields; anything absent leaves the target's current value, and
		// unknown names fall through to the default branch.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::PartnerLibraryData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Unlock":
						instance.Unlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ExtraItems":
						instance.ExtraItems = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BaseData":
						// HeroRoleData is read with the same dedicated serializer the write side
						// uses; changing one without the other would break loading of this field.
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
					// Skipping keeps data that contains names no longer handled here loadable.
					default:
						reader.Skip();
						break;
				}
			}
		}
        // Builds a default PartnerLibraryData and fills it through the overload above, so absent
        // fields keep constructor defaults.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::PartnerLibraryData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_PartnerLibraryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_PartnerLibraryData.Instance when constructed, so the element
		/// serializer must already exist or the element type passed is null.
		/// </summary>
		public ES3UserType_PartnerLibraryDataArray() : base(typeof(global::PartnerLibraryData[]), ES3UserType_PartnerLibraryData.Instance)
		{
			Instance = this;
		}
	}
}
