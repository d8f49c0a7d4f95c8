/*
 * Saves and restores the fields of a MOD_Data_BaseUnit Unity component through Easy Save 3. It
 * derives from the component base, so it only writes from and reads into an existing component;
 * nothing here creates one. Plain values go through built-in serializers and nested records
 * through other user serializers. The InteractiveTip GameObject is saved by reference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsBornNode", "Key", "NodeName", "PosData", "InteractivePosDatas", "SeekerLayer", "InteractiveTip", "Trans_Nodes", "EventData", "_cacheTempKey", "serializationData"})]
	public class ES3UserType_MOD_Data_BaseUnit : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Data_BaseUnit() : base(typeof(MOD_Data_BaseUnit))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_BaseUnit)obj;

			writer.WriteProperty("IsBornNode", instance.IsBornNode, ES3Type_bool.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			// PosData and the two lists get their serializers from ES3TypeMgr by type at write
			// time. Their read cases pass no serializer and rely on the generic argument instead.
			writer.WriteProperty("PosData", instance.PosData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.TransPosData)));
			writer.WriteProperty("InteractivePosDatas", instance.InteractivePosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.TransPosData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			// WritePropertyByRef stores a reference to the GameObject rather than serializing its
			// contents. The read case pairs it with the built-in GameObject serializer.
			writer.WritePropertyByRef("InteractiveTip", instance.InteractiveTip);
			writer.WriteProperty("Trans_Nodes", instance.Trans_Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.GameObject>)));
			writer.WriteProperty("EventData", instance.EventData, ES3UserType_MOD_EventData.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_BaseUnit)obj;
			// Each name in the data is dispatched on its own. For example, a save holding only Key
			// and NodeName updates just those two fields and leaves the other seven as the
			// component already had them.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsBornNode":
						instance.IsBornNode = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NodeName":
						instance.NodeName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "PosData":
						instance.PosData = reader.Read<GamePlayEvent.TransPosData>();
						break;
					case "InteractivePosDatas":
						instance.InteractivePosDatas = reader.Read<System.Collections.Generic.List<GamePlayEvent.TransPosData>>();
						break;
					case "SeekerLayer":
						instance.SeekerLayer = reader.Read<ESeekerType>(ES3Type_enum.Instance);
						break;
					case "InteractiveTip":
						instance.InteractiveTip = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "Trans_Nodes":
						instance.Trans_Nodes = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					case "EventData":
						instance.EventData = reader.Read<MOD_EventData>(ES3UserType_MOD_EventData.Instance);
						break;
					default:
						// Any name without a case here, including names listed in the attribute
						// that have no case, is skipped along with its value.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_BaseUnitArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array serializer for components of this type. It depends on the element serializer's
		/// Instance being set before this constructor runs.
		/// </summary>
		public ES3UserType_MOD_Data_BaseUnitArray() : base(typeof(MOD_Data_BaseUnit[]), ES3UserType_MOD_Data_BaseUnit.Instance)
		{
			Instance = this;
		}
	}
}
