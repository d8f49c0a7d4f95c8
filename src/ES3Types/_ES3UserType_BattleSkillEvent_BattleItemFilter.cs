/*
 * ES3 handler for BattleSkillEvent.BattleItemFilter, which persists a single List of
 * BattleSkillEvent.BattleItemFilter.SelfItemFilterData named ItemFilter. On every write, the
 * list's handler is obtained from ES3TypeMgr.GetES3Type. Reading uses the generic Read for that
 * list type. Names other than ItemFilter are skipped. The one-argument ReadObject creates a filter
 * first, and the Array class reuses this handler's static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ItemFilter")]
	public class ES3UserType_BattleSkillEvent_BattleItemFilter : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_BattleItemFilter() : base(typeof(BattleSkillEvent.BattleItemFilter))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.BattleItemFilter)obj;
			
				// The list handler is looked up by type on each write instead of being cached.
				writer.WriteProperty("ItemFilter", instance.ItemFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleItemFilter.SelfItemFilterData>)));
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.BattleItemFilter)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// The whole list is replaced by the one read from the data; if ItemFilter is
					// absent, the existing list stays as it was.
					case "ItemFilter":
						instance.ItemFilter = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleItemFilter.SelfItemFilterData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates a filter with its parameterless constructor, then fills it by name.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.BattleItemFilter();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_BattleItemFilterArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler is null here if the filter handler has not been constructed yet.
		/// </summary>
		public ES3UserType_BattleSkillEvent_BattleItemFilterArray() : base(typeof(BattleSkillEvent.BattleItemFilter[]), ES3UserType_BattleSkillEvent_BattleItemFilter.Instance)
		{
			Instance = this;
		}
	}
}
