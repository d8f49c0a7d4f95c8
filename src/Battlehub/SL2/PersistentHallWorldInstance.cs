/*
 * Pairs HallWorldInstance with a serializable surrogate via two implicit conversions that call the
 * base class's WriteTo and ReadFrom on a newly created object.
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
	public class PersistentHallWorldInstance<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator HallWorldInstance(PersistentHallWorldInstance<TID> surrogate)
		{
			// Null in gives null out, so an absent reference stays absent after conversion.
			if (surrogate == null)
			{
				return null;
			}
			return (HallWorldInstance)surrogate.WriteTo(new HallWorldInstance());
		}

		public static implicit operator PersistentHallWorldInstance<TID>(HallWorldInstance obj)
		{
			PersistentHallWorldInstance<TID> surrogate = new PersistentHallWorldInstance<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
