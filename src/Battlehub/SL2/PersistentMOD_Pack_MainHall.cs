/*
 * Bridges MOD_Pack_MainHall and its serializable surrogate through two implicit operators, leaving
 * all field copying to the inherited ReadFrom and WriteTo.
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
	public class PersistentMOD_Pack_MainHall<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator MOD_Pack_MainHall(PersistentMOD_Pack_MainHall<TID> surrogate)
		{
			if (surrogate == null)
			{
				return null;
			}
			return (MOD_Pack_MainHall)surrogate.WriteTo(new MOD_Pack_MainHall());
		}

		public static implicit operator PersistentMOD_Pack_MainHall<TID>(MOD_Pack_MainHall obj)
		{
			// A fresh surrogate is created on every conversion, so converting one object twice
			// yields two distinct surrogates.
			PersistentMOD_Pack_MainHall<TID> surrogate = new PersistentMOD_Pack_MainHall<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
