/*
 * Converts HeadIconData to and from a protobuf surrogate implicitly, relying on the inherited
 * ReadFrom and WriteTo for the data.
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
	public class PersistentHeadIconData<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator HeadIconData(PersistentHeadIconData<TID> surrogate)
		{
			if (surrogate == null)
			{
				return null;
			}
			return (HeadIconData)surrogate.WriteTo(new HeadIconData());
		}

		public static implicit operator PersistentHeadIconData<TID>(HeadIconData obj)
		{
			// Each conversion from HeadIconData builds a new surrogate; none is cached or reused.
			PersistentHeadIconData<TID> surrogate = new PersistentHeadIconData<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
