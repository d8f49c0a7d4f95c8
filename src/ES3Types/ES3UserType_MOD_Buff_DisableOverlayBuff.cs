/*
 * Saves and loads MOD.Buff_DisableOverlayBuff, which holds a list of int values under Buffs and a
 * source key. The list is written with a serializer looked up for List<int> and read back by its
 * generic type, replacing the whole list. Any other stored key is skipped.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Buffs", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DisableOverlayBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DisableOverlayBuff() : base(typeof(global::MOD.Buff_DisableOverlayBuff)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DisableOverlayBuff)obj;
			
			// Buffs is a List<int>, so duplicate or repeated values are written and restored
			// exactly as they stand, in order.
			writer.WriteProperty("Buffs", instance.Buffs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DisableOverlayBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Buffs":
						// The reader resolves the serializer for List<int> itself, since none is
						// passed.
						instance.Buffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// If the data has no Buffs key, the list keeps the value given by the parameterless
			// constructor.
			var instance = new global::MOD.Buff_DisableOverlayBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DisableOverlayBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_Buff_DisableOverlayBuff.Instance at construction time.
		/// </summary>
		public ES3UserType_MOD_Buff_DisableOverlayBuffArray() : base(typeof(global::MOD.Buff_DisableOverlayBuff[]), ES3UserType_MOD_Buff_DisableOverlayBuff.Instance)
		{
			Instance = this;
		}
	}
}
