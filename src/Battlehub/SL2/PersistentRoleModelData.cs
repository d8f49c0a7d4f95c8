/*
 * Protobuf surrogate for RoleModelData. ReadFromImpl fills the surrogate from a live object and
 * WriteToImpl mirrors it back: strings, bools and floats are copied directly, lists are rebuilt
 * one element at a time through base.Assign, and Vector2 fields go through PersistentVector2
 * casts. The two implicit operators let other surrogates convert with a plain cast, as
 * PersistentRTERoleModelConfig does. The dependency methods walk only MoveStates, HeadIcons and
 * AnimationList, one from the surrogate side and one from the live object.
 */
using ProtoBuf;
using System;
using Battlehub.RTSL;
using UnityEngine.Battlehub.SL2;

namespace Battlehub.SL2
{
    #pragma warning disable 0649

    [ProtoContract]
    public class PersistentRoleModelData<TID> : PersistentSurrogate<TID>
    {
        /// <summary>
        /// Tag numbers identify members in the saved stream, so changing one stops older data for
        /// that member from being read back into it. The gaps in the sequence are numbers that no
        /// member here uses.
        /// </summary>
        [ProtoMember(256)] public System.String ModelName;
        [ProtoMember(257)] public System.Collections.Generic.List<PersistentRoleMoveStateData<TID>> MoveStates;
        [ProtoMember(258)] public System.String Speaker;
        [ProtoMember(259)] public System.Collections.Generic.List<PersistentHeadIconData<TID>> HeadIcons;
        [ProtoMember(260)] public System.Collections.Generic.List<PersistentHangingPointData<TID>> PointPosDatas;
        [ProtoMember(261)] public System.Collections.Generic.List<PersistentSpriteAnimationData<TID>> AnimationList;
        [ProtoMember(262)] public System.String CurrentPlayAnimKey;
        [ProtoMember(263)] public System.Boolean IsAwakePlay;
        [ProtoMember(264)] public System.Boolean IsRandomNoise;
        [ProtoMember(265)] public System.Single AnimSpeed;
        [ProtoMember(266)] public System.String DefaultName;
        [ProtoMember(267)] public System.Collections.Generic.List<GamePlayEvent.Battlehub.SL2.PersistentBaseOption<TID>> DeathOpts;
        [ProtoMember(269)] public PersistentVector2<TID> ShadowPos;
        [ProtoMember(270)] public PersistentVector2<TID> BackPos;
        [ProtoMember(271)] public PersistentVector2<TID> BasePos;
        [ProtoMember(272)] public PersistentVector2<TID> CenterPos;
        [ProtoMember(273)] public PersistentVector2<TID> FrontPos;

        [ProtoMember(275)] public PersistentVector2<TID> BaseColiderOffset;
        [ProtoMember(276)] public System.Single BaseColiderRadius;

        [ProtoMember(277)] public System.String PreAnimName;

        [ProtoMember(278)] public PersistentVector2<TID> ShadowSize;
        [ProtoMember(279)] public PersistentVector2<TID> HeadPos;
        [ProtoMember(280)] public PersistentVector2<TID> ModelBoxColiderSize;
        [ProtoMember(281)] public PersistentVector2<TID> ModelBoxColiderCenter;
  

        [ProtoMember(286)] public System.Boolean IsShowPre;

        protected override void ReadFromImpl(object obj)
        {
            // Base state is read first, and the cast assumes obj is a RoleModelData; any other
            // type throws InvalidCastException.
            base.ReadFromImpl(obj);
            global::RoleModelData uobj = (global::RoleModelData)obj; 
            ModelName = uobj.ModelName;
            
            // Assign builds a new list by running the lambda on each element. Each lambda call
            // uses the element surrogate's implicit operator, which creates a fresh surrogate and
            // reads that element into it.
            MoveStates = base.Assign<global::RoleMoveStateData, PersistentRoleMoveStateData<TID>>(uobj.MoveStates, v_ => (PersistentRoleMoveStateData<TID>)(v_));

            Speaker = uobj.Speaker;
            
            HeadIcons = base.Assign<global::HeadIconData, PersistentHeadIconData<TID>>(uobj.HeadIcons, v_ => (PersistentHeadIconData<TID>)(v_));
            

            PointPosDatas = base.Assign<global::HangingPointData, PersistentHangingPointData<TID>>(uobj.PointPosDatas, v_ => (PersistentHangingPointData<TID>)(v_));
            

            AnimationList = base.Assign<global::SpriteAnimationData, PersistentSpriteAnimationData<TID>>(uobj.AnimationList, v_ => (PersistentSpriteAnimationData<TID>)(v_));
            
            CurrentPlayAnimKey = uobj.CurrentPlayAnimKey;
            
            IsAwakePlay = uobj.IsAwakePlay;
            
            IsRandomNoise = uobj.IsRandomNoise;
            
            AnimSpeed = uobj.AnimSpeed;
            
            DefaultName = uobj.DefaultName;
            
            DeathOpts = base.Assign<GamePlayEvent.BaseOption, GamePlayEvent.Battlehub.SL2.PersistentBaseOption<TID>>(uobj.DeathOpts, v_ => (GamePlayEvent.Battlehub.SL2.PersistentBaseOption<TID>)(v_));
            
            // UnityEngine.Vector2 is a struct, so the source value always exists. The cast depends
            // on a conversion operator declared on PersistentVector2.
            ShadowPos = (PersistentVector2<TID>)uobj.ShadowPos;
            
            BackPos = (PersistentVector2<TID>)uobj.BackPos;
            
            BasePos = (PersistentVector2<TID>)uobj.BasePos;
            
            CenterPos = (PersistentVector2<TID>)uobj.CenterPos;
            
            FrontPos = (PersistentVector2<TID>)uobj.FrontPos;
            
       

        
     

        
            PreAnimName = uobj.PreAnimName;
            
            ShadowSize = (PersistentVector2<TID>)uobj.ShadowSize;
            
            HeadPos = (PersistentVector2<TID>)uobj.HeadPos;

        
            ModelBoxColiderSize = (PersistentVector2<TID>)uobj.ModelBoxColiderSize;

        
            ModelBoxColiderCenter = (PersistentVector2<TID>)uobj.ModelBoxColiderCenter;

        
    

            IsShowPre = uobj.IsShowPre;
            

        }

        protected override object WriteToImpl(object obj)
        {
            // obj is reassigned because the base may return the instance the fields must land on,
            // and that same instance is returned at the end.
            obj = base.WriteToImpl(obj);
            global::RoleModelData uobj = (global::RoleModelData)obj;
            
            uobj.ModelName = ModelName;
            
            // Each element surrogate writes into a newly created RoleMoveStateData, so the target
            // receives new element objects instead of keeping its earlier ones.
            uobj.MoveStates = base.Assign<PersistentRoleMoveStateData<TID>, global::RoleMoveStateData>(MoveStates, v_ => (global::RoleMoveStateData)(v_));
            
            uobj.Speaker = Speaker;
            
            uobj.HeadIcons = base.Assign<PersistentHeadIconData<TID>, global::HeadIconData>(HeadIcons, v_ => (global::HeadIconData)(v_));
            
            uobj.PointPosDatas = base.Assign<PersistentHangingPointData<TID>, global::HangingPointData>(PointPosDatas, v_ => (global::HangingPointData)(v_));
            
            uobj.AnimationList = base.Assign<PersistentSpriteAnimationData<TID>, global::SpriteAnimationData>(AnimationList, v_ => (global::SpriteAnimationData)(v_));
            
            uobj.CurrentPlayAnimKey = CurrentPlayAnimKey;
            
            uobj.IsAwakePlay = IsAwakePlay;
            
            uobj.IsRandomNoise = IsRandomNoise;
            
            uobj.AnimSpeed = AnimSpeed;
            
            uobj.DefaultName = DefaultName;
            
            uobj.DeathOpts = base.Assign<GamePlayEvent.Battlehub.SL2.PersistentBaseOption<TID>, GamePlayEvent.BaseOption>(DeathOpts, v_ => (GamePlayEvent.BaseOption)(v_));
            
            // Vector2 is a value type, so each position is copied into the target rather than
            // shared with it.
            uobj.ShadowPos = (UnityEngine.Vector2)ShadowPos;
            
            uobj.BackPos = (UnityEngine.Vector2)BackPos;
            
            uobj.BasePos = (UnityEngine.Vector2)BasePos;
            
            uobj.CenterPos = (UnityEngine.Vector2)CenterPos;
            
            uobj.FrontPos = (UnityEngine.Vector2)FrontPos;
            
        
            uobj.PreAnimName = PreAnimName;
            
            uobj.ShadowSize = (UnityEngine.Vector2)ShadowSize;
            
            uobj.HeadPos = (UnityEngine.Vector2)HeadPos;

        
            uobj.ModelBoxColiderSize = (UnityEngine.Vector2)ModelBoxColiderSize;

        
            uobj.ModelBoxColiderCenter = (UnityEngine.Vector2)ModelBoxColiderCenter;

        
   

            uobj.IsShowPre = IsShowPre;
            // The returned object is the one the caller gets back from WriteTo.
            return uobj;
            
        }

        /// <summary>
        /// Dependencies are collected from the stored surrogate lists. Keep this method and
        /// GetDepsFromImpl covering the same lists when a surrogate-backed list is added.
        /// </summary>
        protected override void GetDepsImpl(GetDepsContext<TID> context)
        {
            base.GetDepsImpl(context);
            AddSurrogateDeps(MoveStates, context);
            AddSurrogateDeps(HeadIcons, context);
            AddSurrogateDeps(AnimationList, context);
        }

        protected override void GetDepsFromImpl(object obj, GetDepsFromContext context)
        {
            base.GetDepsFromImpl(obj, context);
            global::RoleModelData uobj = (global::RoleModelData)obj;
            // Each live element is converted to its surrogate by the lambda before its
            // dependencies are added. This builds temporary surrogates through the implicit
            // operators below.
            AddSurrogateDeps(uobj.MoveStates, x => (PersistentRoleMoveStateData<TID>)(x), context);
            AddSurrogateDeps(uobj.HeadIcons, x => (PersistentHeadIconData<TID>)(x), context);
            AddSurrogateDeps(uobj.AnimationList, x => (PersistentSpriteAnimationData<TID>)(x), context);
        }
        /// <summary>
        /// A null surrogate yields null. Otherwise WriteTo fills a new RoleModelData, so
        /// (global::RoleModelData)Data with Data null gives null, and a filled Data gives a new
        /// object.
        /// </summary>
        public static implicit operator global::RoleModelData(PersistentRoleModelData<TID> surrogate)
        {
            return (global::RoleModelData)(surrogate == null ? (object)null : ((PersistentSurrogateBase)surrogate).WriteTo(new global::RoleModelData()));
        }

        /// <summary>
        /// Always allocates a new surrogate and fills it through ReadFrom, which reaches
        /// ReadFromImpl above.
        /// </summary>
        public static implicit operator PersistentRoleModelData<TID>(global::RoleModelData obj)
        {
            var surrogate = new PersistentRoleModelData<TID>();
            ((PersistentSurrogateBase)surrogate).ReadFrom(obj);
            return surrogate;
        }
    }
    #pragma warning restore 0649
}
