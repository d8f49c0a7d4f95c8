/*
 * Saves and loads the three position-data fields of a BattleRoomNodeData component through ES3.
 * WriteComponent writes them in a fixed order. ReadComponent walks the stored property names in
 * whatever order they appear and assigns the matching field, so a field absent from the data keeps
 * the value the component already had. The array handler further down reuses this class's static
 * Instance, so this class has to be constructed before it.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("HeroPosDatas", "EnemyPosDatas", "ObserverPosDatas", "serializationData")]
	public class ES3UserType_BattleRoomNodeData : ES3ComponentType
	{
		/// <summary>
		/// Null until the constructor runs; the array handler below and other ES3 code reach this
		/// handler through it.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_BattleRoomNodeData() : base(typeof(BattleRoomNodeData))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (BattleRoomNodeData)obj;
			
				writer.WriteProperty("HeroPosDatas", instance.HeroPosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleRoomNodeData.PosData>)));
				writer.WriteProperty("EnemyPosDatas", instance.EnemyPosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleRoomNodeData.PosData>)));
				writer.WriteProperty("ObserverPosDatas", instance.ObserverPosDatas, ES3UserType_PosData.Instance);
			}

		/// <summary>
		/// Loads into the existing component passed in and never creates one. Matching is by name,
		/// so stored order does not matter.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleRoomNodeData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "HeroPosDatas":
						instance.HeroPosDatas = reader.Read<System.Collections.Generic.List<BattleRoomNodeData.PosData>>();
						break;
					case "EnemyPosDatas":
						instance.EnemyPosDatas = reader.Read<System.Collections.Generic.List<BattleRoomNodeData.PosData>>();
						break;
					case "ObserverPosDatas":
						instance.ObserverPosDatas = reader.Read<BattleRoomNodeData.PosData>(ES3UserType_PosData.Instance);
						break;
					// Skip moves the reader past the value of a name this handler does not know,
					// so the next iteration starts at the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_BattleRoomNodeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_BattleRoomNodeData.Instance as it is at this moment. If the element
		/// handler has not been constructed yet, the array handler is given null.
		/// </summary>
		public ES3UserType_BattleRoomNodeDataArray() : base(typeof(BattleRoomNodeData[]), ES3UserType_BattleRoomNodeData.Instance)
		{
			Instance = this;
		}
	}
}
