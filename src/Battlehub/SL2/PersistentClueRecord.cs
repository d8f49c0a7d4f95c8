/*
 * Converts between ClueRecord and its protobuf surrogate through two implicit operators; the class
 * declares no fields, so both directions leave the copying to the inherited WriteTo and ReadFrom.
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
	public class PersistentClueRecord<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator ClueRecord(PersistentClueRecord<TID> surrogate)
		{
			// A null surrogate maps to null rather than to an empty ClueRecord.
			if (surrogate == null)
			{
				return null;
			}
			return (ClueRecord)surrogate.WriteTo(new ClueRecord());
		}

		public static implicit operator PersistentClueRecord<TID>(ClueRecord obj)
		{
			PersistentClueRecord<TID> surrogate = new PersistentClueRecord<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
