// Stand-in for Battlehub RTSL's generated surrogates (*.Battlehub.SL2): the record types the type model names, in its inheritance tree, with no fields of their own.

namespace Battlehub.ProBuilderIntegration.Battlehub.SL2
{
    /// <summary>
    /// This stub carries no [ProtoContract] and no ReadFromImpl or WriteToImpl overrides on any of
    /// these records. A record here copies only what its base class copies: the name for
    /// Object-derived records, plus enabled for Behaviour-derived ones. The surrogates RTSL
    /// generates copy each serialized property of their type.
    /// </summary>
    public class PersistentPBAutoUnwrapSettings<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentPBFace<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentPBMesh<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentPBPolyShape<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
}

namespace Battlehub.RTBuilder.Battlehub.SL2
{
    public class PersistentMaterialPalette<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
}

namespace Battlehub.RTCommon.Battlehub.SL2
{
    public class PersistentExposeToEditor<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentExposeToEditorUnityEvent<TID> : global::UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<TID> { }
}

namespace Battlehub.RTEditor.Battlehub.SL2
{
    public class PersistentGameViewCamera<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentRuntimeAnimation<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentRuntimeAnimationClip<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
    public class PersistentRuntimeAnimationProperty<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
}

namespace Battlehub.RTSL.Battlehub.SL2
{
    public class PersistentRTSLInclude<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentRuntimePrefab<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
    public class PersistentRuntimeScene<TID> : PersistentRuntimePrefab<TID> { }
}

namespace Battlehub.RTTerrain.Battlehub.SL2
{
    public class PersistentTerrainBrushSource<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentTerrainToolState<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
}

namespace TMPro.Battlehub.SL2
{
    public class PersistentFontAssetCreationSettings<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentTMP_Asset<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
    public class PersistentTMP_ColorGradient<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
    public class PersistentTMP_FontAsset<TID> : PersistentTMP_Asset<TID> { }
    public class PersistentTMP_Text<TID> : global::UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphic<TID> { }
    public class PersistentTextMeshProUGUI<TID> : PersistentTMP_Text<TID> { }
    public class PersistentVertexGradient<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
}

namespace UnityEngine.Audio.Battlehub.SL2
{
    public class PersistentAudioMixer<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
    public class PersistentAudioMixerGroup<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
}

namespace UnityEngine.Battlehub.SL2
{
    /// <summary>
    /// The struct records in this namespace, such as those for Vector4, Quaternion, Color and
    /// Bounds, have no implicit conversion operators in this stub, unlike RTSL's generated ones.
    /// Only the Vector2 and Vector3 records convert to and from their Unity values.
    /// </summary>
    public class PersistentAnimationCurve<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentAnimator<TID> : PersistentBehaviour<TID> { }
    public class PersistentAudioClip<TID> : PersistentObject<TID> { }
    public class PersistentAudioListener<TID> : PersistentBehaviour<TID> { }
    public class PersistentAudioSource<TID> : PersistentBehaviour<TID> { }
    public class PersistentAvatar<TID> : PersistentObject<TID> { }
    public class PersistentBoneWeight<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentBounds<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentBoxCollider<TID> : PersistentCollider<TID> { }
    public class PersistentCamera<TID> : PersistentBehaviour<TID> { }
    public class PersistentCanvas<TID> : PersistentBehaviour<TID> { }
    public class PersistentCapsuleCollider<TID> : PersistentCollider<TID> { }
    public class PersistentCollider<TID> : PersistentComponent<TID> { }
    public class PersistentColor<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentColor32<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentDetailPrototype<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentFlare<TID> : PersistentObject<TID> { }
    public class PersistentFont<TID> : PersistentObject<TID> { }
    public class PersistentGameObject<TID> : PersistentObject<TID> { }
    public class PersistentGradient<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentGradientAlphaKey<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentGradientColorKey<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentHumanBone<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentHumanDescription<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentHumanLimit<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentKeyframe<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentLayerMask<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentLight<TID> : PersistentBehaviour<TID> { }
    public class PersistentLightBakingOutput<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentLineRenderer<TID> : PersistentRenderer<TID> { }
    public class PersistentMaterial<TID> : PersistentObject<TID> { }
    public class PersistentMatrix4x4<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentMesh<TID> : PersistentObject<TID> { }
    public class PersistentMeshCollider<TID> : PersistentCollider<TID> { }
    public class PersistentMeshFilter<TID> : PersistentComponent<TID> { }
    public class PersistentMeshRenderer<TID> : PersistentRenderer<TID> { }
    public class PersistentParticleSystem<TID> : PersistentComponent<TID> { }
    public class PersistentParticleSystemForceField<TID> : PersistentBehaviour<TID> { }
    public class PersistentParticleSystemNestedBurst<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedCollisionModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedColorBySpeedModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedColorOverLifetimeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedCustomDataModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedEmissionModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedExternalForcesModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedForceOverLifetimeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedInheritVelocityModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedLightsModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedMainModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedMinMaxCurve<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedMinMaxGradient<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedNoiseModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedRotationBySpeedModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedRotationOverLifetimeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedShapeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedSizeBySpeedModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedSizeOverLifetimeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedSubEmittersModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedTextureSheetAnimationModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedTrailModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedTriggerModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemNestedVelocityOverLifetimeModule<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentParticleSystemRenderer<TID> : PersistentRenderer<TID> { }
    public class PersistentPhysicMaterial<TID> : PersistentObject<TID> { }
    public class PersistentQuaternion<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentRect<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentRectOffset<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentRectTransform<TID> : PersistentTransform<TID> { }
    public class PersistentRenderTexture<TID> : PersistentTexture<TID> { }
    public class PersistentRenderer<TID> : PersistentComponent<TID> { }
    public class PersistentRigidbody<TID> : PersistentComponent<TID> { }
    public class PersistentRuntimeAnimatorController<TID> : PersistentObject<TID> { }
    public class PersistentSkeletonBone<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentSkinnedMeshRenderer<TID> : PersistentRenderer<TID> { }
    public class PersistentSkybox<TID> : PersistentBehaviour<TID> { }
    public class PersistentSphereCollider<TID> : PersistentCollider<TID> { }
    public class PersistentSprite<TID> : PersistentObject<TID> { }
    public class PersistentSpriteRenderer<TID> : PersistentRenderer<TID> { }
    public class PersistentTerrain<TID> : PersistentBehaviour<TID> { }
    public class PersistentTerrainCollider<TID> : PersistentCollider<TID> { }
    public class PersistentTerrainData<TID> : PersistentObject<TID> { }
    public class PersistentTerrainLayer<TID> : PersistentObject<TID> { }
    public class PersistentTexture<TID> : PersistentObject<TID> { }
    public class PersistentTexture2D<TID> : PersistentTexture<TID> { }
    public class PersistentTexture3D<TID> : PersistentTexture<TID> { }
    public class PersistentTransform<TID> : PersistentComponent<TID> { }
    public class PersistentTreeInstance<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentTreePrototype<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentVector4<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
}

namespace UnityEngine.EventSystems.Battlehub.SL2
{
    public class PersistentBaseInputModule<TID> : PersistentUIBehaviour<TID> { }
    public class PersistentBaseRaycaster<TID> : PersistentUIBehaviour<TID> { }
    public class PersistentEventSystem<TID> : PersistentUIBehaviour<TID> { }
    public class PersistentPointerInputModule<TID> : PersistentBaseInputModule<TID> { }
    public class PersistentStandaloneInputModule<TID> : PersistentPointerInputModule<TID> { }
    public class PersistentUIBehaviour<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
}

namespace UnityEngine.Events.Battlehub.SL2
{
    public class PersistentUnityEvent<TID> : PersistentUnityEventBase<TID> { }
    public class PersistentUnityEventBase<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
}

namespace UnityEngine.Rendering.Battlehub.SL2
{
    public class PersistentVolume<TID> : global::UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<TID> { }
    public class PersistentVolumeComponent<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
    public class PersistentVolumeProfile<TID> : global::UnityEngine.Battlehub.SL2.PersistentObject<TID> { }
}

namespace UnityEngine.SceneManagement.Battlehub.SL2
{
    public class PersistentScene<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
}

namespace UnityEngine.UI.Battlehub.SL2
{
    public class PersistentAnimationTriggers<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentBaseMeshEffect<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentColorBlock<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentDropdown<TID> : PersistentSelectable<TID> { }
    public class PersistentDropdownNestedDropdownEvent<TID> : global::UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<TID> { }
    public class PersistentDropdownNestedOptionData<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentGraphic<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentGraphicRaycaster<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseRaycaster<TID> { }
    public class PersistentGridLayoutGroup<TID> : PersistentLayoutGroup<TID> { }
    public class PersistentHorizontalLayoutGroup<TID> : PersistentHorizontalOrVerticalLayoutGroup<TID> { }
    public class PersistentHorizontalOrVerticalLayoutGroup<TID> : PersistentLayoutGroup<TID> { }
    public class PersistentImage<TID> : PersistentMaskableGraphic<TID> { }
    public class PersistentLayoutElement<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentLayoutGroup<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentMask<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentMaskableGraphic<TID> : PersistentGraphic<TID> { }
    public class PersistentMaskableGraphicNestedCullStateChangedEvent<TID> : global::UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<TID> { }
    public class PersistentNavigation<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentOutline<TID> : PersistentShadow<TID> { }
    public class PersistentScrollRect<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentScrollRectNestedScrollRectEvent<TID> : global::UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<TID> { }
    public class PersistentScrollbar<TID> : PersistentSelectable<TID> { }
    public class PersistentScrollbarNestedScrollEvent<TID> : global::UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<TID> { }
    public class PersistentSelectable<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentShadow<TID> : PersistentBaseMeshEffect<TID> { }
    public class PersistentSpriteState<TID> : global::Battlehub.RTSL.PersistentSurrogate<TID> { }
    public class PersistentText<TID> : PersistentMaskableGraphic<TID> { }
    public class PersistentToggle<TID> : PersistentSelectable<TID> { }
    public class PersistentToggleGroup<TID> : global::UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<TID> { }
    public class PersistentToggleNestedToggleEvent<TID> : global::UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<TID> { }
    public class PersistentVerticalLayoutGroup<TID> : PersistentHorizontalOrVerticalLayoutGroup<TID> { }
}
