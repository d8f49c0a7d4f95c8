/*
 * Mirrors MapConfig as a protobuf-serializable surrogate: ReadFromImpl copies its fields in,
 * WriteToImpl copies them back out, and the two dependency methods report the texture resource
 * reference. Nested values pass through the conversion operators of their own surrogate types.
 */
using ProtoBuf;

using Battlehub.RTSL.Interface;

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Battlehub.SL2;
using Battlehub.RTSL;

namespace Battlehub.SL2
{
	[ProtoContract]
	public class PersistentMapConfig<TID> : PersistentSurrogate<TID>
	{
		/// <summary>
		/// protobuf-net identifies members by these tag numbers, so changing one stops data saved
		/// earlier from reading back into the same field.
		/// </summary>
		[ProtoMember(256)]
		public string ModuleKey;

		[ProtoMember(257)]
		public List<string> AllMapKey;

		[ProtoMember(258)]
		public string MapKey;

		[ProtoMember(259)]
		public PersistentLocalizationKeyData<TID> MapName;

		[ProtoMember(260)]
		public PersistentVector3<TID> BgRootLocalPos;

		[ProtoMember(261)]
		public PersistentVector3<TID> BgRootLocalScale;

		[ProtoMember(262)]
		public string BgImgPath;

		[ProtoMember(264)]
		public PersistentTextureResourceReference<TID> MapBgRes;

		protected override void ReadFromImpl(object obj)
		{
			// Base fields are handled first, the same base-first order every override here
			// follows.
			base.ReadFromImpl(obj);
			MapConfig mapConfig = (MapConfig)obj;
			ModuleKey = mapConfig.ModuleKey;
			// The list is assigned by reference in both directions, so surrogate and MapConfig
			// share one list instance.
			AllMapKey = mapConfig.AllMapKey;
			MapKey = mapConfig.MapKey;
			MapName = (PersistentLocalizationKeyData<TID>)mapConfig.MapName;
			BgRootLocalPos = (PersistentVector3<TID>)mapConfig.BgRootLocalPos;
			BgRootLocalScale = (PersistentVector3<TID>)mapConfig.BgRootLocalScale;
			BgImgPath = mapConfig.BgImgPath;
			MapBgRes = (PersistentTextureResourceReference<TID>)mapConfig.MapBgRes;
		}

		protected override object WriteToImpl(object obj)
		{
			obj = base.WriteToImpl(obj);
			MapConfig mapConfig = (MapConfig)obj;
			mapConfig.ModuleKey = ModuleKey;
			mapConfig.AllMapKey = AllMapKey;
			mapConfig.MapKey = MapKey;
			// This assignment runs PersistentLocalizationKeyData's implicit operator, which
			// creates whatever type CreatorHelper matches, or stores null.
			mapConfig.MapName = MapName;
			mapConfig.BgRootLocalPos = BgRootLocalPos;
			mapConfig.BgRootLocalScale = BgRootLocalScale;
			mapConfig.BgImgPath = BgImgPath;
			mapConfig.MapBgRes = MapBgRes;
			return obj;
		}

		protected override void GetDepsImpl(GetDepsContext<TID> context)
		{
			base.GetDepsImpl(context);
			// Only MapBgRes contributes dependencies; the strings, vectors and MapName add none
			// here.
			AddSurrogateDeps(MapBgRes, context);
		}

		protected override void GetDepsFromImpl(object obj, GetDepsFromContext context)
		{
			base.GetDepsFromImpl(obj, context);
			MapConfig mapConfig = (MapConfig)obj;
			// The lambda turns the live texture reference into its surrogate so dependencies can
			// be gathered from it.
			AddSurrogateDeps(mapConfig.MapBgRes, (TextureResourceReference v_) => (PersistentTextureResourceReference<TID>)v_, context);
		}

		public static implicit operator MapConfig(PersistentMapConfig<TID> surrogate)
		{
			if (surrogate == null)
			{
				return null;
			}
			return (MapConfig)surrogate.WriteTo(new MapConfig());
		}

		public static implicit operator PersistentMapConfig<TID>(MapConfig obj)
		{
			PersistentMapConfig<TID> surrogate = new PersistentMapConfig<TID>();
			surrogate.ReadFrom(obj);
			return surrogate;
		}
	}
}
