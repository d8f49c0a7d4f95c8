/*
 * Gives MODLocalizationData from the MOD namespace an implicit two-way conversion with a protobuf
 * surrogate that declares no members of its own.
 */
using MOD;
using ProtoBuf;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2	
{
	[ProtoContract]
	public class PersistentMODLocalizationData<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator MODLocalizationData(PersistentMODLocalizationData<TID> surrogate)
		{
			if (surrogate == null)
			{
				// Reading a null surrogate produces null, not a default MODLocalizationData.
				return null;
			}
			return (MODLocalizationData)surrogate.WriteTo(new MODLocalizationData());
		}

		public static implicit operator PersistentMODLocalizationData<TID>(MODLocalizationData obj)
		{
			PersistentMODLocalizationData<TID> surrogate = new PersistentMODLocalizationData<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
