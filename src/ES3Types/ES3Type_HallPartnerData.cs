/*
 * Easy Save 3 converter for HallPartnerData, a wrapper around one list of partner library entries.
 * Writing looks up the List<PartnerLibraryData> converter from ES3TypeMgr, while reading resolves
 * it from the generic argument of Read. Unknown names are skipped, and the parameterless
 * ReadObject supplies the new instance.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("LibraryPartners")]
	public class ES3UserType_HallPartnerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_HallPartnerData() : base(typeof(HallPartnerData))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HallPartnerData)obj;
			writer.WriteProperty("LibraryPartners", instance.LibraryPartners, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<PartnerLibraryData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HallPartnerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Replaces the list reference wholesale rather than adding to an existing
					// list.
					case "LibraryPartners":
						instance.LibraryPartners = reader.Read<List<PartnerLibraryData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HallPartnerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_HallPartnerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element converter's Instance is read once, at construction.
		/// </summary>
		public ES3UserType_HallPartnerDataArray() : base(typeof(HallPartnerData[]), ES3UserType_HallPartnerData.Instance)
		{
			Instance = this;
		}
	}
}
