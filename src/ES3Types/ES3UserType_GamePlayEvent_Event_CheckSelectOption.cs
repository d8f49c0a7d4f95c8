/*
 * Saves and loads GamePlayEvent.Event.CheckSelectOption, which carries a title, check data, a
 * target role, a defender check, result data and two parallel groups of pseudorandom settings.
 * WriteObject writes all seventeen properties by name: user types go through their shared Instance
 * serializers, bools and strings through the built-in ones, and the four EDiceResult lists through
 * serializers looked up at write time. ReadObject loops over whatever names are in the stream,
 * sets the matching field and skips the rest. The parameterless ReadObject creates a new object
 * and hands it to that loop.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Title", 
		"Data", 
		"IsPseudorandom", 
		"PseudorandomResultList", 
		"AgainSamePseudorandomResult", 
		"AgainPseudorandomResultList", 
		"IsCompete", 
		"Target_Role", 
		"DefData", 
		"IsComparePseudorandom", 
		"ComparePseudorandomResultList", 
		"CompareAgainSamePseudorandomResult", 
		"CompareAgainPseudorandomResultList", 
		"EnableSelectRole", 
		"IsCanBack", 
		"ResultData", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Event_CheckSelectOption : ES3ObjectType {
		/// <summary>
		/// This static field is the hook the array serializer below and other code use to reach
		/// this serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Event_CheckSelectOption() : base(typeof(GamePlayEvent.Event.CheckSelectOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Event.CheckSelectOption)obj;
			
				// Title is nested through the LocalizationKeyData user type, so its stored form
				// follows that serializer.
				writer.WriteProperty("Title", instance.Title, ES3Types.ES3UserType_LocalizationKeyData.Instance);
				writer.WriteProperty("Data", instance.Data, ES3Types.ES3UserType_CheckSelectOperationData.Instance);
				// IsPseudorandom, PseudorandomResultList, AgainSamePseudorandomResult and
				// AgainPseudorandomResultList form one group. The four Compare-prefixed properties
				// further down repeat the same shape for a second group.
				writer.WriteProperty("IsPseudorandom", instance.IsPseudorandom, ES3Type_bool.Instance);
				// Each of the four EDiceResult lists gets its serializer from ES3TypeMgr at the
				// moment of writing; none is cached in this class.
				writer.WriteProperty("PseudorandomResultList", instance.PseudorandomResultList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDiceResult>)));
				writer.WriteProperty("AgainSamePseudorandomResult", instance.AgainSamePseudorandomResult, ES3Type_bool.Instance);
				writer.WriteProperty("AgainPseudorandomResultList", instance.AgainPseudorandomResultList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDiceResult>)));
				writer.WriteProperty("IsCompete", instance.IsCompete, ES3Type_bool.Instance);
				writer.WriteProperty("Target_Role", instance.Target_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				// DefData uses MOD_CheckData, which is a different serializer from the
				// CheckSelectOperationData used for Data above.
				writer.WriteProperty("DefData", instance.DefData, ES3Types.ES3UserType_MOD_CheckData.Instance);
				writer.WriteProperty("IsComparePseudorandom", instance.IsComparePseudorandom, ES3Type_bool.Instance);
				writer.WriteProperty("ComparePseudorandomResultList", instance.ComparePseudorandomResultList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDiceResult>)));
				writer.WriteProperty("CompareAgainSamePseudorandomResult", instance.CompareAgainSamePseudorandomResult, ES3Type_bool.Instance);
				writer.WriteProperty("CompareAgainPseudorandomResultList", instance.CompareAgainPseudorandomResultList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDiceResult>)));
				writer.WriteProperty("EnableSelectRole", instance.EnableSelectRole, ES3Type_bool.Instance);
				writer.WriteProperty("IsCanBack", instance.IsCanBack, ES3Type_bool.Instance);
				// ResultData is written through the MOD_ResultFuncData user type.
				writer.WriteProperty("ResultData", instance.ResultData, ES3Types.ES3UserType_MOD_ResultFuncData.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Event.CheckSelectOption)obj;
			// Because matching is by name, any of the seventeen properties may be missing or
			// reordered in the data. For example, if the stored data has only Title and IsCanBack,
			// every other field keeps the value the new object was constructed with.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Title":
						instance.Title = reader.Read<LocalizationKeyData>(ES3Types.ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Data":
						instance.Data = reader.Read<CheckSelectOperationData>(ES3Types.ES3UserType_CheckSelectOperationData.Instance);
						break;
					case "IsPseudorandom":
						instance.IsPseudorandom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "PseudorandomResultList":
						// The read passes no serializer; the reader resolves List<EDiceResult>
						// from the generic argument. This is the same type the write side looked
						// up.
						instance.PseudorandomResultList = reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					case "AgainSamePseudorandomResult":
						instance.AgainSamePseudorandomResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AgainPseudorandomResultList":
						instance.AgainPseudorandomResultList = reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					case "IsCompete":
						instance.IsCompete = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Target_Role":
						// Target_Role is read with the same TargetData serializer used in the
						// other option types.
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "DefData":
						instance.DefData = reader.Read<MOD.CheckData>(ES3Types.ES3UserType_MOD_CheckData.Instance);
						break;
					case "IsComparePseudorandom":
						instance.IsComparePseudorandom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ComparePseudorandomResultList":
						// The Compare lists are assigned separately from the plain lists, so a
						// stream that has only one group fills only that group.
						instance.ComparePseudorandomResultList = reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					case "CompareAgainSamePseudorandomResult":
						instance.CompareAgainSamePseudorandomResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareAgainPseudorandomResultList":
						instance.CompareAgainPseudorandomResultList = reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					case "EnableSelectRole":
						instance.EnableSelectRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsCanBack":
						instance.IsCanBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ResultData":
						// The generic argument MOD.ResultFuncData must stay the same as the type
						// written above, or the read will not fit the field.
						instance.ResultData = reader.Read<MOD.ResultFuncData>(ES3Types.ES3UserType_MOD_ResultFuncData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any name not among the seventeen is consumed and ignored.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is created here with its parameterless constructor and then filled by
			// name.
			var instance = new GamePlayEvent.Event.CheckSelectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Event_CheckSelectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read at construction, so CheckSelectOption's
		/// serializer has to be built before this array type.
		/// </summary>
		public ES3UserType_GamePlayEvent_Event_CheckSelectOptionArray() : base(typeof(GamePlayEvent.Event.CheckSelectOption[]), ES3UserType_GamePlayEvent_Event_CheckSelectOption.Instance)
		{
			Instance = this;
		}
	}
}
