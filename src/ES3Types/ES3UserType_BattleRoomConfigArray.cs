/*
 * Array serializer for BattleRoomConfig[], built on whatever ES3UserType_BattleRoomConfig.Instance
 * holds when it is constructed.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_BattleRoomConfigArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleRoomConfigArray() : base(typeof(BattleRoomConfig[]), ES3UserType_BattleRoomConfig.Instance)
		{
			Instance = this;
		}
	}
}
