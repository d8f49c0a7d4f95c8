/*
 * Saves HealingInitiativeOption through Easy Save 3, reading three fields by direct access and the
 * private _baseKey by reflection. On load, the switch accepts stored names in any order: it writes
 * the public fields directly and routes _baseKey through SetPrivateField. The one-argument
 * ReadObject builds a new instance first. HealingInitiativeOptionArray wraps Instance for arrays.
 */
using System.Collections.Generic;

namespace ES3Types {
	/// <summary>
	/// Serializer for HealingInitiativeOption. Four fields are written: RecoverHp as a string,
	/// RemoveBuffCount as an int, CanRemoveBuffList as a List&lt;int&gt; and the inherited _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"RecoverHp", "RemoveBuffCount", "CanRemoveBuffList", "_baseKey"})]
	public class ES3UserType_HealingInitiativeOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HealingInitiativeOption() : base(typeof(HealingInitiativeOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HealingInitiativeOption)obj;
			
			writer.WriteProperty("RecoverHp", instance.RecoverHp, ES3Type_string.Instance);
			writer.WriteProperty("RemoveBuffCount", instance.RemoveBuffCount, ES3Type_int.Instance);
			writer.WriteProperty("CanRemoveBuffList", instance.CanRemoveBuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			// _baseKey is not accessible from here, so it is read off the instance by name through
			// reflection; renaming that field on the class breaks both this line and the matching
			// case in the loader.
			writer.WritePrivateField("_baseKey", instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HealingInitiativeOption)obj;
			// A property missing from the save keeps its prior value; for a new instance, that is
			// whatever the constructor left.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecoverHp":
						instance.RecoverHp = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RemoveBuffCount":
						instance.RemoveBuffCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CanRemoveBuffList":
						instance.CanRemoveBuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "_baseKey":
						// Read<string>() picks its ES3Type from the generic argument, and
						// SetPrivateField then assigns the result to _baseKey by name on the
						// instance.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						// Unknown keys are skipped, so a save holding more fields than these four
						// still loads.
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HealingInitiativeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HealingInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_HealingInitiativeOption.Instance is captured here, so the element serializer
		/// must be constructed first.
		/// </summary>
		public ES3UserType_HealingInitiativeOptionArray() : base(typeof(HealingInitiativeOption[]), ES3UserType_HealingInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
