/*
 * Array serializer for GamePlayEvent.NPC.RoleMoveRoleNearby, built on that element type's static
 * Instance, which must be set before this constructor runs.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_GamePlayEvent_NPC_RoleMoveRoleNearbyArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleMoveRoleNearbyArray() : base(typeof(GamePlayEvent.NPC.RoleMoveRoleNearby[]), ES3UserType_GamePlayEvent_NPC_RoleMoveRoleNearby.Instance)
		{
			Instance = this;
		}
	}
}
