/*
 * Maps GamePlayEvent.TimeLine.SetUnitNodeSpriteOption to and from Easy Save 3 data as five named
 * properties. Plain values (Index, SpritePath, _baseKey) sit alongside nested user types for the
 * target node and the texture reference. WriteObject emits them in one fixed order, while
 * ReadObject accepts them in any order by switching on each name and skips anything else. The
 * array class reuses this element type through its static Instance.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node","Index","SpritePath","SpriteReference","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_SetUnitNodeSpriteOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_SetUnitNodeSpriteOption() : base(typeof(GamePlayEvent.TimeLine.SetUnitNodeSpriteOption))
		{ 
			Instance = this;
			// Priority 1 is the value the type manager compares against other ES3Types registered
			// for SetUnitNodeSpriteOption.
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.SetUnitNodeSpriteOption)obj;
			
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			// SpritePath and SpriteReference are stored independently; writing one neither derives
			// nor checks the other.
			writer.WriteProperty("SpritePath", instance.SpritePath, ES3Type_string.Instance);
			writer.WriteProperty("SpriteReference", instance.SpriteReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.SetUnitNodeSpriteOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SpritePath":
						instance.SpritePath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SpriteReference":
						// SpriteReference is rebuilt through the TextureResourceReference type's
						// Instance, which must be set before loading starts.
						instance.SpriteReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any name outside the five cases is skipped, so a save holding an extra
						// or renamed property still loads the rest.
						reader.Skip();
						break;
				}
			}
		}
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.SetUnitNodeSpriteOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_SetUnitNodeSpriteOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passing the element Instance here means the array constructor must run after the element
		/// constructor.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_SetUnitNodeSpriteOptionArray() : base(typeof(GamePlayEvent.TimeLine.SetUnitNodeSpriteOption[]), ES3UserType_GamePlayEvent_TimeLine_SetUnitNodeSpriteOption.Instance)
		{
			Instance = this;
		}
	}
}
