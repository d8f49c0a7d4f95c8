/*
 * Serializes Level.Role.AI.BaseAI through Easy Save 3. Three bool flags and two string lists,
 * CanMoveRooms and SelfPatrolWays, are written and read back by name. The array handler depends on
 * the element handler being constructed first.
 */
#pragma warning disable 414
namespace ES3Types
{
	/// <summary>
	/// Nine names are declared here, but WriteObject writes only five of them, and ReadObject has
	/// cases for the same five.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsRandomMoveRoom", "IsRestInEnd", "CanMoveRooms", "IsLoolMove", "SelfPatrolWays", "_isNeedFreshEvent", "_isAcionEnterRoom", "_needActionDeath", "_isAction"})]
	public  class ES3UserType_Level_Role_AI_BaseAI : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Level_Role_AI_BaseAI() : base(typeof(global::Level.Role.AI.BaseAI)){ Instance = this; priority = 1;}


		// Writes IsRandomMoveRoom, IsRestInEnd, CanMoveRooms, IsLoolMove and SelfPatrolWays in
		// that order. The underscore-prefixed names from the attribute are not written here.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::Level.Role.AI.BaseAI)obj;
			
			writer.WriteProperty("IsRandomMoveRoom", instance.IsRandomMoveRoom, ES3Type_bool.Instance);
			writer.WriteProperty("IsRestInEnd", instance.IsRestInEnd, ES3Type_bool.Instance);
			// Both list fields get their handler from ES3TypeMgr by the List<string> type.
			writer.WriteProperty("CanMoveRooms", instance.CanMoveRooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
			writer.WriteProperty("IsLoolMove", instance.IsLoolMove, ES3Type_bool.Instance);
			writer.WriteProperty("SelfPatrolWays", instance.SelfPatrolWays, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::Level.Role.AI.BaseAI)obj;
			// Only the five written names have cases. Any other stored name, including the
			// underscore-prefixed ones in the attribute, falls to Skip and leaves its field
			// untouched.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsRandomMoveRoom":
						instance.IsRandomMoveRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRestInEnd":
						instance.IsRestInEnd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CanMoveRooms":
						instance.CanMoveRooms = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "IsLoolMove":
						instance.IsLoolMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SelfPatrolWays":
						instance.SelfPatrolWays = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The AI object is made with its parameterless constructor and then populated by the
			// in-place overload.
			var instance = new global::Level.Role.AI.BaseAI();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Level_Role_AI_BaseAIArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_Level_Role_AI_BaseAI.Instance at construction; if that handler has not
		/// been built yet, the base receives null.
		/// </summary>
		public ES3UserType_Level_Role_AI_BaseAIArray() : base(typeof(global::Level.Role.AI.BaseAI[]), ES3UserType_Level_Role_AI_BaseAI.Instance)
		{
			Instance = this;
		}
	}
}
