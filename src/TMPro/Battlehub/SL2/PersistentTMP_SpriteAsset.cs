/*
 * Declares a protobuf-serializable surrogate that inherits everything from PersistentTMP_Asset
 * unchanged.
 */
using ProtoBuf;

using Battlehub.RTSL.Interface;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Battlehub.SL2;

using TMPro;

namespace TMPro.Battlehub.SL2
{
	[ProtoContract]
	public class PersistentTMP_SpriteAsset<TID> : PersistentTMP_Asset<TID>
	{
	}
}
