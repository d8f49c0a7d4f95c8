/*
 * Writes and reads HangingPointData through Easy Save 3; it holds a string list, seven Vector3
 * positions and sizes, and one bool. WriteObject stores each field under its own name. The
 * two-argument ReadObject matches saved names back onto an existing instance, and the one-argument
 * ReadObject creates a new HangingPointData and fills it the same way. HangingPointDataArray
 * reuses Instance as its element serializer.
 */
using System.Collections.Generic;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"AnimKeys", "HeadPos", "CenterPos", "BasePos", "Col_Center", "Col_Size", "Shadow_Pos", "Shadow_Size", "ExtendPointActive"})]
	public class ES3UserType_HangingPointData : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HangingPointData() : base(typeof(HangingPointData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HangingPointData)obj;
			
			// AnimKeys is the only reference-typed field here; the other eight are value types,
			// each written through a fixed ES3Type instance.
			writer.WriteProperty("AnimKeys", instance.AnimKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("HeadPos", instance.HeadPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("CenterPos", instance.CenterPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("BasePos", instance.BasePos, ES3Type_Vector3.Instance);
			writer.WriteProperty("Col_Center", instance.Col_Center, ES3Type_Vector3.Instance);
			writer.WriteProperty("Col_Size", instance.Col_Size, ES3Type_Vector3.Instance);
			writer.WriteProperty("Shadow_Pos", instance.Shadow_Pos, ES3Type_Vector3.Instance);
			writer.WriteProperty("Shadow_Size", instance.Shadow_Size, ES3Type_Vector3.Instance);
			writer.WriteProperty("ExtendPointActive", instance.ExtendPointActive, ES3Type_bool.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HangingPointData)obj;
			// A field whose name is missing from the save keeps its current value; for a freshly
			// built instance, that is whatever the HangingPointData constructor left.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AnimKeys":
						instance.AnimKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "HeadPos":
						instance.HeadPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "CenterPos":
						instance.CenterPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "BasePos":
						instance.BasePos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "Col_Center":
						instance.Col_Center = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "Col_Size":
						instance.Col_Size = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "Shadow_Pos":
						instance.Shadow_Pos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "Shadow_Size":
						instance.Shadow_Size = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "ExtendPointActive":
						instance.ExtendPointActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Consuming the unrecognised value keeps the reader aligned on the next
						// property name.
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Building the object here and delegating to the filling overload keeps one copy of
			// the name-to-field mapping for both load paths.
			var instance = new HangingPointData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HangingPointDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_HangingPointData.Instance is read at this point, so the element serializer
		/// has to exist before this array type is built.
		/// </summary>
		public ES3UserType_HangingPointDataArray() : base(typeof(HangingPointData[]), ES3UserType_HangingPointData.Instance)
		{
			Instance = this;
		}
	}
}
