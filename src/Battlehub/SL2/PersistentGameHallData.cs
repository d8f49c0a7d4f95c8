/*
 * Lets a GameHallData and its protobuf-contracted surrogate convert into each other implicitly;
 * with no fields here, what gets copied is decided by PersistentSurrogate's ReadFrom and WriteTo.
 */
using ProtoBuf;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2	
{
	[ProtoContract]
	public class PersistentGameHallData<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator GameHallData(PersistentGameHallData<TID> surrogate)
		{
			if (surrogate == null)
			{
				return null;
			}
			return (GameHallData)surrogate.WriteTo(new GameHallData());
		}

		public static implicit operator PersistentGameHallData<TID>(GameHallData obj)
		{
			PersistentGameHallData<TID> surrogate = new PersistentGameHallData<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
