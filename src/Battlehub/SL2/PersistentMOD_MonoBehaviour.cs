/*
 * Declares a protobuf-serializable surrogate that adds nothing to PersistentMonoBehaviour.
 */
using ProtoBuf;

using Battlehub.RTSL.Interface;

using UnityEngine;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
	[ProtoContract]
	public class PersistentMOD_MonoBehaviour<TID> : PersistentMonoBehaviour<TID>
	{
	}
}
