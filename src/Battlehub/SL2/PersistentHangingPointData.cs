/*
 * Supplies implicit conversions between HangingPointData and its protobuf surrogate, which has no
 * fields of its own.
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
	public class PersistentHangingPointData<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator HangingPointData(PersistentHangingPointData<TID> surrogate)
		{
			if (surrogate == null)
			{
				return null;
			}
			// WriteTo receives a newly constructed HangingPointData, and its return value is cast
			// back to that type.
			return (HangingPointData)surrogate.WriteTo(new HangingPointData());
		}

		public static implicit operator PersistentHangingPointData<TID>(HangingPointData obj)
		{
			PersistentHangingPointData<TID> surrogate = new PersistentHangingPointData<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
