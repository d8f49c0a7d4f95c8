/*
 * Converts LocalizationKeyData and its surrogate with CreatorHelper choosing the concrete type on
 * each side, so the object created comes from that lookup instead of being fixed to one class; a
 * failed lookup yields null.
 */
using System;
using ProtoBuf;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2	
{
	[ProtoContract]
	public class PersistentLocalizationKeyData<TID> : PersistentSurrogate<TID>
	{
		public static implicit operator LocalizationKeyData(PersistentLocalizationKeyData<TID> surrogate)
		{
			if (surrogate == null)
			{
				return null;
			}
			Type type = CreatorHelper.GetSerializableMatchType(surrogate);
			if (type == null)
			{
				return null;
			}

			// Activator requires the matched type to have a public parameterless constructor.
			object instance = Activator.CreateInstance(type);
			return surrogate.WriteTo(instance) as LocalizationKeyData;
		}

		public static implicit operator PersistentLocalizationKeyData<TID>(LocalizationKeyData obj)
		{
			Type persistentType = CreatorHelper.GetPersistentMatchType(obj);
			if (persistentType == null)
			{
				return null;
			}
			// MakeGenericType only accepts a generic type definition, which it closes with TID
			// before the instance is created.
			PersistentLocalizationKeyData<TID> surrogate = Activator.CreateInstance(persistentType.MakeGenericType(typeof(TID))) as PersistentLocalizationKeyData<TID>;
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
