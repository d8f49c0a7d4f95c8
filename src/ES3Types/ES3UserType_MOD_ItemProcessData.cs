/*
 * Converts MOD.ItemProcessData to and from Easy Save data as fourteen named properties: ints,
 * strings, a bool, an enum, a localization key record and three lists. WriteObject writes every
 * field under its own name. The filling ReadObject walks whatever names the save holds and sets
 * the matching field. The creating ReadObject builds a fresh MOD.ItemProcessData and hands it to
 * the filling one. Nested values use other handlers: LocalizationItemKeyData uses its user type,
 * and the lists of ItemAffixData, String and ItemProcessScheme use handlers that ES3TypeMgr
 * resolves.
 */
using ES3Internal;
using System;
using System.Collections.Generic;

namespace ES3Types {
	/// <summary>
	/// The name list in ES3PropertiesAttribute, the keys passed to WriteProperty and the case
	/// labels below all use the same strings. If one is renamed without the others, older saves hit
	/// the skip branch for that property and the field keeps its default.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id", "BigSuccessId", "FailureId", "BigFailureId", "ItemAffixDatas", "ProcessDes", "ModList", "IsShow", "ProcessType", "ItemProcessSchemes", "BindingMagic", "BindingClueKey", "BindingItem", "EditorSheetKey"})]
	public class ES3UserType_MOD_ItemProcessData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessData() : base(typeof(MOD.ItemProcessData)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemProcessData)obj;

			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("BigSuccessId", instance.BigSuccessId, ES3Type_int.Instance);
			writer.WriteProperty("FailureId", instance.FailureId, ES3Type_int.Instance);
			writer.WriteProperty("BigFailureId", instance.BigFailureId, ES3Type_int.Instance);
			// List handlers are looked up in ES3TypeMgr by their closed generic type on each
			// write, rather than held in a static field like the scalar handlers.
			writer.WriteProperty("ItemAffixDatas", instance.ItemAffixDatas, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemAffixData>)));
			// ProcessDes is delegated to ES3UserType_LocalizationItemKeyData.Instance, which is
			// read when this call runs, so that handler must already be constructed.
			writer.WriteProperty("ProcessDes", instance.ProcessDes, ES3UserType_LocalizationItemKeyData.Instance);
			writer.WriteProperty("ModList", instance.ModList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("IsShow", instance.IsShow, ES3Type_bool.Instance);
			// ProcessType goes through the shared enum handler, and the concrete enum type,
			// MOD.EItemResultType, is supplied only on the read side.
			writer.WriteProperty("ProcessType", instance.ProcessType, ES3Type_enum.Instance);
			writer.WriteProperty("ItemProcessSchemes", instance.ItemProcessSchemes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemProcessScheme>)));
			writer.WriteProperty("BindingMagic", instance.BindingMagic, ES3Type_int.Instance);
			writer.WriteProperty("BindingClueKey", instance.BindingClueKey, ES3Type_string.Instance);
			writer.WriteProperty("BindingItem", instance.BindingItem, ES3Type_int.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemProcessData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BigSuccessId":
						instance.BigSuccessId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "FailureId":
						instance.FailureId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BigFailureId":
						instance.BigFailureId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemAffixDatas":
						// Lists are read by generic type alone, with no handler argument, so the
						// reader resolves the handler for that list type itself.
						instance.ItemAffixDatas = reader.Read<System.Collections.Generic.List<MOD.ItemAffixData>>();
						break;
					case "ProcessDes":
						instance.ProcessDes = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "ModList":
						instance.ModList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "IsShow":
						instance.IsShow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ProcessType":
						instance.ProcessType = reader.Read<MOD.EItemResultType>(ES3Type_enum.Instance);
						break;
					case "ItemProcessSchemes":
						instance.ItemProcessSchemes = reader.Read<System.Collections.Generic.List<MOD.ItemProcessScheme>>();
						break;
					case "BindingMagic":
						instance.BindingMagic = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BindingClueKey":
						instance.BindingClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BindingItem":
						instance.BindingItem = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Names not listed above are skipped, for example a property that was removed
					// from the class, so the rest of the object still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Fields absent from the save keep whatever value the MOD.ItemProcessData constructor
		// gives them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemProcessData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
