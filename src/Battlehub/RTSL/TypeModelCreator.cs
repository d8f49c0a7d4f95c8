/*
 * Sets up a protobuf-net RuntimeTypeModel so Persistent classes serialize polymorphically, and so
 * Unity and game value types are written through Persistent surrogates. Unity calls Register at
 * startup, which puts a factory for this class into the IOC container as the fallback
 * ITypeModelCreator. Whoever resolves that interface passes a model to Create, which changes that
 * model and returns nothing. Create builds two parallel registrations, first for the Guid-keyed
 * generic variants and then for the long-keyed ones. Each is made of AddSubType inheritance trees
 * followed by type-to-surrogate pairs, and the field numbers end up inside saved data.
 */
using System;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTSL;
using Battlehub.RTSL.Battlehub.SL2;
using UnityEngine;
using ProtoBuf.Meta;
using Battlehub.RTSL.Interface;
using UnityEngine.Battlehub.SL2;
using UnityEngine.UI.Battlehub.SL2;
using UnityEngine.UI;
using UnityEngine.Audio.Battlehub.SL2;
using UnityEngine.Audio;
using GamePlayEvent.Battlehub.SL2;
using Battlehub.ProBuilderIntegration.Battlehub.SL2;
using Battlehub.ProBuilderIntegration;
using Battlehub.RTEditor.Battlehub.SL2;
using Battlehub.RTTerrain.Battlehub.SL2;
using Battlehub.SL2;
using Battlehub.RTCommon.Battlehub.SL2;
using UnityEngine.EventSystems.Battlehub.SL2;
using UnityEngine.Events.Battlehub.SL2;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Battlehub.SL2;
using Battlehub.RTTerrain;
using TMPro;
using TMPro.Battlehub.SL2;
using TerrainUtils = Battlehub.RTTerrain.TerrainUtils;
using UnityEngine.EventSystems;

namespace Battlehub.RTSL
{
    /// <summary>
    /// Holds no state. Its only job is to fill a RuntimeTypeModel handed in from outside, and the
    /// static Register method is how an instance becomes reachable through the IOC container.
    /// </summary>
    public class TypeModelCreator : ITypeModelCreator
    {
        /// <summary>
        /// Unity finds this private static method through the attribute and calls it in the
        /// SubsystemRegistration phase, the earliest of the RuntimeInitializeLoadType stages, which
        /// runs before the first scene is loaded. Any code that resolves ITypeModelCreator through
        /// the container at startup therefore finds this fallback already in place.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void Register()
        {
            // Clears any fallback already held for ITypeModelCreator before the new one is
            // registered, so the registration on the next line is the one left behind when this
            // method runs more than once in a session.
            IOC.UnregisterFallback<ITypeModelCreator>();
            // The lambda builds a new TypeModelCreator every time it is invoked. Because the class
            // has no fields, separate instances produce the same registrations on whatever model
            // they receive.
            IOC.RegisterFallback<ITypeModelCreator>(() => { return new TypeModelCreator(); });
        }

        /// <summary>
        /// An explicit interface implementation, so callers can reach it only through an
        /// ITypeModelCreator reference. Its whole effect is the sequence of Add, AddSubType and
        /// SetSurrogate calls on the given model. protobuf-net refuses to change a type once its
        /// serializer has been built, so the model has to be passed in before it has serialized any
        /// of these types.
        /// </summary>
        void ITypeModelCreator.Create(RuntimeTypeModel model)
        {
   
            // Root of the Guid inheritance tree. protobuf-net writes a derived object as a nested
            // message under the subtype's field number, so these numbers are part of the saved
            // format. Changing or reusing one makes existing data decode as a different type. The
            // numbers are not contiguous, with gaps such as 1026, 1027, 1031 and 1035, and a new
            // subtype needs a number not yet taken under this base.
            model.Add(typeof(PersistentObject<Guid>), true)
                .AddSubType(1025, typeof(PersistentGameObject<Guid>))
                .AddSubType(1028, typeof(PersistentMaterial<Guid>))
                .AddSubType(1029, typeof(PersistentComponent<Guid>))
                .AddSubType(1030, typeof(PersistentMesh<Guid>)) 
                .AddSubType(1032, typeof(PersistentTexture<Guid>)) 
                .AddSubType(1033, typeof(PersistentFlare<Guid>))
                .AddSubType(1034, typeof(PersistentPhysicMaterial<Guid>))
                .AddSubType(1037, typeof(PersistentSprite<Guid>))
                .AddSubType(1042, typeof(PersistentAvatar<Guid>))
                .AddSubType(1043, typeof(PersistentRuntimeAnimatorController<Guid>))
                .AddSubType(1044, typeof(PersistentFont<Guid>)) 
                .AddSubType(1045, typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<Guid>)) 
                .AddSubType(1046, typeof(PersistentTerrainData<Guid>)) 
                .AddSubType(1047, typeof(PersistentTerrainLayer<Guid>))
                .AddSubType(1048, typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<Guid>))
                .AddSubType(1049, typeof(PersistentAudioClip<Guid>))
                .AddSubType(1050, typeof(PersistentAudioMixer<Guid>))
                .AddSubType(1051, typeof(PersistentAudioMixerGroup<Guid>))
                .AddSubType(1052, typeof(PersistentTMP_ColorGradient<Guid>))
                .AddSubType(1055, typeof(PersistentTMP_StyleSheet<Guid>))
                .AddSubType(1056, typeof(PersistentTMP_Asset<Guid>))   
                .AddSubType(1057, typeof(PersistentVolumeComponent<Guid>))
                .AddSubType(1058, typeof(PersistentVolumeProfile<Guid>))


                ;
            
            // Also reachable as subtype 1025 of PersistentObject above. Passing true asks
            // protobuf-net to apply its default behaviour, which reads the type's own contract
            // attributes to find its members.
            model.Add(typeof(PersistentGameObject<Guid>), true);
            
            // Renderer subtypes sit one level below Component, where PersistentRenderer is subtype
            // 1025. A PersistentSpriteRenderer<Guid> written as a PersistentObject is therefore
            // nested under 1029 (Component), then 1025 (Renderer), then 1028 (SpriteRenderer).
            // Subtype numbers are scoped to their base type, so 1025 can be reused under every
            // base without collision.
            model.Add(typeof(PersistentRenderer<Guid>), true)
                .AddSubType(1025, typeof(PersistentMeshRenderer<Guid>))
                .AddSubType(1026, typeof(PersistentSkinnedMeshRenderer<Guid>))
                .AddSubType(1027, typeof(PersistentParticleSystemRenderer<Guid>))
                .AddSubType(1028, typeof(PersistentSpriteRenderer<Guid>))
                .AddSubType(1029, typeof(PersistentLineRenderer<Guid>));
            
            
            // MeshRenderer is the leaf at 1025 under Renderer, and MeshFilter is 1027 directly
            // under Component, not a renderer.
            model.Add(typeof(PersistentMeshRenderer<Guid>), true);
            model.Add(typeof(PersistentMeshFilter<Guid>), true);
            
            
            
            // Leaf at 1026 under Renderer. Like the other leaves, it is listed both as a subtype
            // and as a type in its own right.
            model.Add(typeof(PersistentSkinnedMeshRenderer<Guid>), true);
            
            
            // Mesh and Material derive straight from PersistentObject (1030 and 1028), not from
            // Component, so they are stored as assets rather than as parts of a GameObject.
            model.Add(typeof(PersistentMesh<Guid>), true);
            model.Add(typeof(PersistentMaterial<Guid>), true);
            
            // Rigidbody hangs directly off Component at 1029; it is not part of the Behaviour or
            // Collider branches.
            model.Add(typeof(PersistentRigidbody<Guid>), true);
            
            // The four collider types are leaves of the PersistentCollider tree declared further
            // down, under numbers 1025 to 1028.
            model.Add(typeof(PersistentBoxCollider<Guid>), true);
            model.Add(typeof(PersistentSphereCollider<Guid>), true);
            model.Add(typeof(PersistentCapsuleCollider<Guid>), true);
            model.Add(typeof(PersistentMeshCollider<Guid>), true);
            
            // Camera is subtype 1025 of PersistentBehaviour, which is itself subtype 1028 of
            // Component.
            model.Add(typeof(PersistentCamera<Guid>), true);
            
            // AudioClip is an asset under PersistentObject (1049), while AudioSource is a
            // component under Behaviour (1034); the two live in different branches of the tree.
            model.Add(typeof(PersistentAudioClip<Guid>), true);
            model.Add(typeof(PersistentAudioSource<Guid>), true);
            
            // Light is subtype 1026 of PersistentBehaviour.
            model.Add(typeof(PersistentLight<Guid>), true);
            
            // Both are Behaviour subtypes, Animator at 1030 and AudioListener at 1035.
            model.Add(typeof(PersistentAnimator<Guid>), true);
            model.Add(typeof(PersistentAudioListener<Guid>), true);
            
            // Mixer and mixer group are assets directly under PersistentObject at 1050 and 1051.
            model.Add(typeof(PersistentAudioMixer<Guid>), true);
            model.Add(typeof(PersistentAudioMixerGroup<Guid>), true);
            
            // Avatar is subtype 1042 of PersistentObject.
            model.Add(typeof(PersistentAvatar<Guid>), true);
          
            // First link of a three-level chain: BaseInputModule, then PointerInputModule at 1025,
            // then StandaloneInputModule at 1025 under PointerInputModule. BaseInputModule is in
            // turn subtype 1029 of PersistentUIBehaviour.
            model.Add(typeof(PersistentBaseInputModule<Guid>), true)
                .AddSubType(1025, typeof(PersistentPointerInputModule<Guid>))
                ;

            // BaseMeshEffect holds Shadow at 1025, and Shadow holds Outline at 1025. An Outline is
            // nested under both numbers, below BaseMeshEffect's own slot 1030 in
            // PersistentUIBehaviour.
            model.Add(typeof(PersistentBaseMeshEffect<Guid>), true)
                .AddSubType(1025, typeof(PersistentShadow<Guid>))
                ;
            
            // GraphicRaycaster is the only subtype registered here; BaseRaycaster itself is
            // subtype 1027 of PersistentUIBehaviour.
            model.Add(typeof(PersistentBaseRaycaster<Guid>), true)
                .AddSubType(1025, typeof(PersistentGraphicRaycaster<Guid>))
                ;


            // Middle layer for enabled-style components. Numbers 1028 and 1029 are not used under
            // this base, and PersistentMonoBehaviour at 1027 opens the largest subtree in the
            // model.
            model.Add(typeof(PersistentBehaviour<Guid>), true)
                .AddSubType(1025, typeof(PersistentCamera<Guid>))
                .AddSubType(1026, typeof(PersistentLight<Guid>))
                .AddSubType(1027, typeof(PersistentMonoBehaviour<Guid>))
                .AddSubType(1030, typeof(PersistentAnimator<Guid>))
                .AddSubType(1031, typeof(PersistentCanvas<Guid>))
                .AddSubType(1032, typeof(PersistentSkybox<Guid>))
                .AddSubType(1033, typeof(PersistentTerrain<Guid>))
                .AddSubType(1034, typeof(PersistentAudioSource<Guid>))
                .AddSubType(1035, typeof(PersistentAudioListener<Guid>))
                .AddSubType(1036, typeof(PersistentParticleSystemForceField<Guid>))
                ;
 
            
            // Collider is subtype 1030 of Component. For example, a
            // PersistentTerrainCollider<Guid> read as a PersistentObject passes through field 1029
            // (Component), then 1030 (Collider), then 1029 (TerrainCollider). The 1029 appears
            // twice because each number is looked up only within its own base.
            model.Add(typeof(PersistentCollider<Guid>), true)
                .AddSubType(1025, typeof(PersistentBoxCollider<Guid>))
                .AddSubType(1026, typeof(PersistentSphereCollider<Guid>))
                .AddSubType(1027, typeof(PersistentCapsuleCollider<Guid>))
                .AddSubType(1028, typeof(PersistentMeshCollider<Guid>))
                .AddSubType(1029, typeof(PersistentTerrainCollider<Guid>))

                ;

            // Second level under PersistentObject, at 1029. Every component branch (renderers,
            // transforms, behaviours, colliders, particle systems) passes through it. For example,
            // a PersistentRectTransform<Guid> is nested under 1029, then 1026 (Transform), then
            // 1025 (RectTransform).
            model.Add(typeof(PersistentComponent<Guid>), true)
                .AddSubType(1025, typeof(PersistentRenderer<Guid>))
                .AddSubType(1026, typeof(PersistentTransform<Guid>))
                .AddSubType(1027, typeof(PersistentMeshFilter<Guid>))
                .AddSubType(1028, typeof(PersistentBehaviour<Guid>))
                .AddSubType(1029, typeof(PersistentRigidbody<Guid>))
                .AddSubType(1030, typeof(PersistentCollider<Guid>))
                .AddSubType(1031, typeof(PersistentParticleSystem<Guid>))
                ;
            
            
            // EventSystem is subtype 1028 of PersistentUIBehaviour.
            model.Add(typeof(PersistentEventSystem<Guid>), true);
            
            // Flare (1033) and Font (1044) are asset subtypes of PersistentObject.
            model.Add(typeof(PersistentFlare<Guid>), true);
            model.Add(typeof(PersistentFont<Guid>), true);
            
            
            // The only subtype declared for Graphic uses 1027, not 1025, and numbers below it stay
            // free under this base.
            model.Add(typeof(PersistentGraphic<Guid>), true)
                .AddSubType(1027, typeof(PersistentMaskableGraphic<Guid>))
                ;
            
            // GraphicRaycaster and Image are UI leaves (BaseRaycaster 1025, MaskableGraphic 1025);
            // LineRenderer is a Renderer leaf at 1029.
            model.Add(typeof(PersistentGraphicRaycaster<Guid>), true);
            model.Add(typeof(PersistentImage<Guid>), true);
            model.Add(typeof(PersistentLineRenderer<Guid>), true);
            
          
            // Widest subtree of the model, mixing engine, editor, builder, terrain and project
            // types under one base. A protobuf field key is the field number times eight plus the
            // wire type, so 1251 gives 1251 * 8 + 2 = 10010. That still fits in a two-byte varint,
            // as does every number here up to 2047.
            model.Add(typeof(PersistentMonoBehaviour<Guid>), true)
                .AddSubType(1026, typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<Guid>))
                .AddSubType(1028, typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<Guid>)) 
                .AddSubType(1039, typeof(PersistentUIBehaviour<Guid>))
                .AddSubType(1040, typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<Guid>)) 
                .AddSubType(1041, typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRTSLInclude<Guid>)) 
                .AddSubType(1042, typeof(global::Battlehub.RTBuilder.Battlehub.SL2.PersistentMaterialPalette<Guid>)) 
                .AddSubType(1046, typeof(PersistentPBMesh<Guid>)) 
                .AddSubType(1047, typeof(PersistentPBPolyShape<Guid>)) 
                .AddSubType(1048, typeof(PersistentTerrainBrushSource<Guid>)) 
                .AddSubType(1049, typeof(PersistentTerrainToolState<Guid>)) 
                .AddSubType(1068, typeof(global::Battlehub.SL2.PersistentMOD_MonoBehaviour<Guid>)) 
                .AddSubType(1242, typeof(PersistentVolume<Guid>))
                .AddSubType(1251, typeof(global::Battlehub.SL2.PersistentRTERoleModelConfig<Guid>)) 
                ;

            
            // Outline is the deepest of these four: UIBehaviour 1030, BaseMeshEffect 1025, Shadow
            // 1025, Outline 1025. ParticleSystem sits under Component at 1031, its renderer under
            // Renderer at 1027, and PhysicMaterial under PersistentObject at 1034.
            model.Add(typeof(PersistentOutline<Guid>), true);
            model.Add(typeof(PersistentParticleSystem<Guid>), true);
            model.Add(typeof(PersistentParticleSystemRenderer<Guid>), true);
            model.Add(typeof(PersistentPhysicMaterial<Guid>), true);

            // Middle link of the input-module chain; StandaloneInputModule is nested here under
            // 1025.
            model.Add(typeof(PersistentPointerInputModule<Guid>), true)
                .AddSubType(1025, typeof(PersistentStandaloneInputModule<Guid>))
                ;
            
            
            // RectTransform is reached through Transform, RenderTexture through Texture at 1025,
            // and RuntimeAnimatorController directly from PersistentObject at 1043.
            model.Add(typeof(PersistentRectTransform<Guid>), true);
            model.Add(typeof(PersistentRenderTexture<Guid>), true);
            model.Add(typeof(PersistentRuntimeAnimatorController<Guid>), true);
           
            // Shadow is both a subtype of BaseMeshEffect and the base of Outline, so it needs both
            // its own entry and its AddSubType call.
            model.Add(typeof(PersistentShadow<Guid>), true)
                .AddSubType(1025, typeof(PersistentOutline<Guid>))
                ;

            
            // Terrain is a Behaviour subtype (1033); TerrainData is an asset subtype of
            // PersistentObject (1046).
            model.Add(typeof(PersistentTerrain<Guid>), true);
            model.Add(typeof(PersistentTerrainData<Guid>), true);
            
            // Skybox is subtype 1032 of PersistentBehaviour.
            model.Add(typeof(PersistentSkybox<Guid>), true);
            
            // SpriteRenderer is a Renderer leaf at 1028; StandaloneInputModule is the leaf of the
            // input chain.
            model.Add(typeof(PersistentSpriteRenderer<Guid>), true);
            model.Add(typeof(PersistentStandaloneInputModule<Guid>), true);
            
            
            // Leaf at 1029 under PersistentCollider.
            model.Add(typeof(PersistentTerrainCollider<Guid>), true);
            
            // Texture is asset subtype 1032 of PersistentObject. A PersistentTexture2D<Guid> is
            // therefore nested under 1032, then 1026, and a render texture under 1032, then 1025.
            model.Add(typeof(PersistentTexture<Guid>), true)
                .AddSubType(1025, typeof(PersistentRenderTexture<Guid>))
                .AddSubType(1026, typeof(PersistentTexture2D<Guid>))
                .AddSubType(1027, typeof(PersistentTexture3D<Guid>))
                ;

            model.Add(typeof(PersistentTexture2D<Guid>), true);
            model.Add(typeof(PersistentTexture3D<Guid>), true);
            
            // Only one subtype, so every RectTransform goes through Component 1029 and Transform
            // 1026 before its own 1025.
            model.Add(typeof(PersistentTransform<Guid>), true)
                .AddSubType(1025, typeof(PersistentRectTransform<Guid>))
                ;
            
            // The global:: prefix is needed because this code sits inside namespace
            // Battlehub.RTSL, and the namespace Battlehub.RTSL.Battlehub exists (see the usings).
            // Without the prefix, a name starting with Battlehub. would be looked up inside
            // Battlehub.RTSL.Battlehub first and fail to resolve.
            model.Add(typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<Guid>), true);
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<Guid>), true);
            // ParticleSystemForceField is Behaviour subtype 1036; TerrainLayer is asset subtype
            // 1047 of PersistentObject.
            model.Add(typeof(PersistentParticleSystemForceField<Guid>), true);
            model.Add(typeof(PersistentTerrainLayer<Guid>), true);


            // RuntimeScene derives from RuntimePrefab, so a scene is stored under PersistentObject
            // 1045 and then 1025. Code that loads a prefab may get a scene instance back,
            // depending on the tag it finds.
            model.Add(typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<Guid>), true)
                .AddSubType(1025, typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<Guid>));
            
            model.Add(typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<Guid>), true);
            
            // The animation component sits under PersistentMonoBehaviour at 1040, and its clip is
            // an asset under PersistentObject at 1048.
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<Guid>), true);
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<Guid>), true);
            
            // Canvas is Behaviour subtype 1031 and Sprite is asset subtype 1037. The layout groups
            // that follow are nested two or three levels deep under PersistentUIBehaviour.
            model.Add(typeof(PersistentCanvas<Guid>), true);
            model.Add(typeof(PersistentSprite<Guid>), true);
            model.Add(typeof(PersistentGridLayoutGroup<Guid>), true);
            model.Add(typeof(PersistentHorizontalLayoutGroup<Guid>), true);
            // Splits horizontal (1025) from vertical (1026), and is itself subtype 1026 of
            // PersistentLayoutGroup.
            model.Add(typeof(PersistentHorizontalOrVerticalLayoutGroup<Guid>), true)
                .AddSubType(1025, typeof(PersistentHorizontalLayoutGroup<Guid>))
                .AddSubType(1026, typeof(PersistentVerticalLayoutGroup<Guid>))
                ;

            // LayoutElement is subtype 1032 of PersistentUIBehaviour.
            model.Add(typeof(PersistentLayoutElement<Guid>), true);
           
            // A PersistentVerticalLayoutGroup<Guid> read from the root passes through 1029, 1028,
            // 1027, 1039 (UIBehaviour), 1033 (LayoutGroup), 1026 (HorizontalOrVertical) and 1026
            // (Vertical), seven nested levels in all.
            model.Add(typeof(PersistentLayoutGroup<Guid>), true)
                .AddSubType(1025, typeof(PersistentGridLayoutGroup<Guid>))
                .AddSubType(1026, typeof(PersistentHorizontalOrVerticalLayoutGroup<Guid>))
                ;
            
            // Text is subtype 1026 of PersistentMaskableGraphic.
            model.Add(typeof(PersistentText<Guid>), true);
           
            // ToggleGroup is UIBehaviour subtype 1031, and Toggle is Selectable subtype 1026.
            model.Add(typeof(PersistentVerticalLayoutGroup<Guid>), true);
            model.Add(typeof(PersistentToggleGroup<Guid>), true);
            model.Add(typeof(PersistentToggle<Guid>), true);
           
            
            // Image, legacy Text and TMP_Text share this base. Because Graphic registers
            // MaskableGraphic at 1027 and this base registers TMP_Text at 1027, a TMP_Text is
            // nested under 1027 twice in a row.
            model.Add(typeof(PersistentMaskableGraphic<Guid>), true)
                .AddSubType(1025, typeof(PersistentImage<Guid>))
                .AddSubType(1026, typeof(PersistentText<Guid>))
                .AddSubType(1027, typeof(PersistentTMP_Text<Guid>))
                ;
            
            // The deepest type in the model: root 1029, 1028, 1027, 1039, 1025 (Graphic), 1027
            // (MaskableGraphic), 1027 (TMP_Text), 1025 (TextMeshProUGUI).
            model.Add(typeof(PersistentTextMeshProUGUI<Guid>), true);
          
            // TMP_Asset is asset subtype 1056 of PersistentObject; font assets (1025) and sprite
            // assets (1026) are nested below it.
            model.Add(typeof(PersistentTMP_Asset<Guid>), true)
                .AddSubType(1025, typeof(PersistentTMP_FontAsset<Guid>))
                .AddSubType(1026, typeof(PersistentTMP_SpriteAsset<Guid>));
            
            // ColorGradient (1052) and StyleSheet (1055) sit directly under PersistentObject,
            // while the font and sprite assets are reached through TMP_Asset.
            model.Add(typeof(PersistentTMP_ColorGradient<Guid>), true);
            model.Add(typeof(PersistentTMP_FontAsset<Guid>), true);
            model.Add(typeof(PersistentTMP_SpriteAsset<Guid>), true);
            model.Add(typeof(PersistentTMP_StyleSheet<Guid>), true);
            
            // Only TextMeshProUGUI is declared under TMP_Text here.
            model.Add(typeof(PersistentTMP_Text<Guid>), true)
                .AddSubType(1025, typeof(PersistentTextMeshProUGUI<Guid>))
                ;

            // RTSLInclude is MonoBehaviour subtype 1041. Dropdown and Scrollbar are Selectable
            // subtypes, while Mask and ScrollRect are direct UIBehaviour subtypes.
            model.Add(typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRTSLInclude<Guid>), true);
            model.Add(typeof(PersistentDropdown<Guid>), true);
            model.Add(typeof(PersistentMask<Guid>), true);
            model.Add(typeof(PersistentScrollbar<Guid>), true);
            model.Add(typeof(PersistentScrollRect<Guid>), true);
           

            // Reached from PersistentMonoBehaviour at 1039, this base gathers the UI component
            // types. Numbers run contiguously from 1025 to 1035.
            model.Add(typeof(PersistentUIBehaviour<Guid>), true)
                .AddSubType(1025, typeof(PersistentGraphic<Guid>))
                .AddSubType(1026, typeof(PersistentSelectable<Guid>))
                .AddSubType(1027, typeof(PersistentBaseRaycaster<Guid>))
                .AddSubType(1028, typeof(PersistentEventSystem<Guid>))
                .AddSubType(1029, typeof(PersistentBaseInputModule<Guid>))
                .AddSubType(1030, typeof(PersistentBaseMeshEffect<Guid>))
                .AddSubType(1031, typeof(PersistentToggleGroup<Guid>))
                .AddSubType(1032, typeof(PersistentLayoutElement<Guid>))
                .AddSubType(1033, typeof(PersistentLayoutGroup<Guid>))
                .AddSubType(1034, typeof(PersistentScrollRect<Guid>))
                .AddSubType(1035, typeof(PersistentMask<Guid>))
                ;

            // The first subtype number used here is 1026, so 1025 is unused under this base.
            model.Add(typeof(PersistentSelectable<Guid>), true)
                .AddSubType(1026, typeof(PersistentToggle<Guid>))
                .AddSubType(1027, typeof(PersistentDropdown<Guid>))
                .AddSubType(1028, typeof(PersistentScrollbar<Guid>))
                ;

             // MaterialPalette is MonoBehaviour subtype 1042.
             model.Add(typeof(global::Battlehub.RTBuilder.Battlehub.SL2.PersistentMaterialPalette<Guid>), true);

            // MOD_MonoBehaviour is subtype 1068 of PersistentMonoBehaviour, and RTE_AutoLoad hangs
            // below it at 1056. An RTE_AutoLoad read from the root goes 1029, 1028, 1027, 1068,
            // 1056.
            model.Add(typeof(global::Battlehub.SL2.PersistentMOD_MonoBehaviour<Guid>), true)
                .AddSubType(1056, typeof(global::Battlehub.SL2.PersistentRTE_AutoLoad<Guid>));
            
            
            // The two ProBuilderIntegration types are MonoBehaviour subtypes 1046 and 1047; the
            // two terrain tool types are 1048 and 1049.
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBMesh<Guid>), true);
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBPolyShape<Guid>), true);
            model.Add(typeof(global::Battlehub.RTTerrain.Battlehub.SL2.PersistentTerrainBrushSource<Guid>), true);
            model.Add(typeof(global::Battlehub.RTTerrain.Battlehub.SL2.PersistentTerrainToolState<Guid>), true);
           
            // Volume is MonoBehaviour subtype 1242, while VolumeComponent and VolumeProfile are
            // asset subtypes of PersistentObject at 1057 and 1058.
            model.Add(typeof(PersistentVolume<Guid>), true);
            model.Add(typeof(PersistentVolumeComponent<Guid>), true);
            model.Add(typeof(PersistentVolumeProfile<Guid>), true);


            // Leaf of the MOD_MonoBehaviour branch.
            model.Add(typeof(global::Battlehub.SL2.PersistentRTE_AutoLoad<Guid>), true);

            // RTERoleModelConfig is MonoBehaviour subtype 1251, the largest number used under that
            // base.
            model.Add(typeof(global::Battlehub.SL2.PersistentRTERoleModelConfig<Guid>), true);

            // From here to the end of the Guid block, most entries come in pairs. The Persistent
            // surrogate is added with true so its contract attributes are read, then the type it
            // stands for is added with false and pointed at it. Throughout this method, Persistent
            // types get true and the types they replace get false.
            model.Add(typeof(PersistentFontAssetCreationSettings<Guid>), true);
            // SetSurrogate makes protobuf-net convert each FontAssetCreationSettings to the
            // surrogate before writing and back after reading, using conversion operators between
            // the two types. The surrogate's fields therefore decide what ends up in the stream.
            model.Add(typeof(FontAssetCreationSettings), false).SetSurrogate(typeof(PersistentFontAssetCreationSettings<Guid>));
            model.Add(typeof(PersistentVertexGradient<Guid>), true);
            model.Add(typeof(VertexGradient), false).SetSurrogate(typeof(PersistentVertexGradient<Guid>));
            model.Add(typeof(PersistentColorBlock<Guid>), true);
            model.Add(typeof(ColorBlock), false).SetSurrogate(typeof(PersistentColorBlock<Guid>));
            // No paired SetSurrogate follows. This event class is one of the
            // PersistentUnityEventBase subtypes (1028) declared further down.
            model.Add(typeof(PersistentToggleNestedToggleEvent<Guid>), true);
            // Unity math structs such as Vector2, Vector3, Vector4, Color, Color32 and Matrix4x4
            // have no protobuf contract of their own, so each is written only through its
            // Persistent surrogate.
            model.Add(typeof(PersistentVector2<Guid>), true);
            model.Add(typeof(Vector2), false).SetSurrogate(typeof(PersistentVector2<Guid>));
            model.Add(typeof(PersistentVector3<Guid>), true);
            model.Add(typeof(Vector3), false).SetSurrogate(typeof(PersistentVector3<Guid>));
            model.Add(typeof(PersistentVector4<Guid>), true);
            model.Add(typeof(Vector4), false).SetSurrogate(typeof(PersistentVector4<Guid>));
            model.Add(typeof(PersistentColor<Guid>), true);
            model.Add(typeof(Color), false).SetSurrogate(typeof(PersistentColor<Guid>));
            model.Add(typeof(PersistentColor32<Guid>), true);
            model.Add(typeof(Color32), false).SetSurrogate(typeof(PersistentColor32<Guid>));
            model.Add(typeof(PersistentMatrix4x4<Guid>), true);
            model.Add(typeof(Matrix4x4), false).SetSurrogate(typeof(PersistentMatrix4x4<Guid>));
            // AnimationCurve is stored through its surrogate, and the Keyframe entries further
            // down give that surrogate's keys the same treatment.
            model.Add(typeof(PersistentAnimationCurve<Guid>), true);
            model.Add(typeof(AnimationCurve), false).SetSurrogate(typeof(PersistentAnimationCurve<Guid>));
            model.Add(typeof(PersistentAnimationTriggers<Guid>), true);
            model.Add(typeof(AnimationTriggers), false).SetSurrogate(typeof(PersistentAnimationTriggers<Guid>));
            model.Add(typeof(PersistentBoneWeight<Guid>), true);
            model.Add(typeof(BoneWeight), false).SetSurrogate(typeof(PersistentBoneWeight<Guid>));
            model.Add(typeof(PersistentBounds<Guid>), true);
            model.Add(typeof(UnityEngine.Bounds), false).SetSurrogate(typeof(PersistentBounds<Guid>));
            // Terrain detail data. DetailPrototype, together with TreeInstance and TreePrototype
            // registered later, is what PersistentTerrainData<Guid> relies on for those members.
            model.Add(typeof(PersistentDetailPrototype<Guid>), true);
            model.Add(typeof(UnityEngine.DetailPrototype), false).SetSurrogate(typeof(PersistentDetailPrototype<Guid>));
            // Gradient and its two key types each get their own surrogate pair, so a gradient is
            // written as a surrogate that itself holds surrogate keys.
            model.Add(typeof(PersistentGradient<Guid>), true);
            model.Add(typeof(UnityEngine.Gradient), false).SetSurrogate(typeof(PersistentGradient<Guid>));
            model.Add(typeof(PersistentGradientAlphaKey<Guid>), true);
            model.Add(typeof(UnityEngine.GradientAlphaKey), false).SetSurrogate(typeof(PersistentGradientAlphaKey<Guid>));
            model.Add(typeof(PersistentGradientColorKey<Guid>), true);
            model.Add(typeof(GradientColorKey), false).SetSurrogate(typeof(PersistentGradientColorKey<Guid>));
            model.Add(typeof(PersistentKeyframe<Guid>), true);
            model.Add(typeof(UnityEngine.Keyframe), false).SetSurrogate(typeof(PersistentKeyframe<Guid>));
            // LayerMask is a struct wrapping a mask value, and it too is written only through its
            // surrogate.
            model.Add(typeof(PersistentLayerMask<Guid>), true);
            model.Add(typeof(LayerMask), false).SetSurrogate(typeof(PersistentLayerMask<Guid>));
            model.Add(typeof(PersistentLightBakingOutput<Guid>), true);
            model.Add(typeof(LightBakingOutput), false).SetSurrogate(typeof(PersistentLightBakingOutput<Guid>));
            // Another UnityEventBase subtype (1027) with no paired Unity type.
            model.Add(typeof(PersistentMaskableGraphicNestedCullStateChangedEvent<Guid>), true);
            model.Add(typeof(PersistentNavigation<Guid>), true);
            model.Add(typeof(Navigation), false).SetSurrogate(typeof(PersistentNavigation<Guid>));
            // Each ParticleSystem module struct is a nested type of UnityEngine.ParticleSystem,
            // and its surrogate carries Nested in its name. The pairs below follow the same
            // pattern, one surrogate per module.
            model.Add(typeof(PersistentParticleSystemNestedCollisionModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.CollisionModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedCollisionModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedColorBySpeedModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ColorBySpeedModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedColorBySpeedModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedColorOverLifetimeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ColorOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedColorOverLifetimeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedCustomDataModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.CustomDataModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedCustomDataModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedEmissionModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.EmissionModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedEmissionModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedExternalForcesModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ExternalForcesModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedExternalForcesModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedForceOverLifetimeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ForceOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedForceOverLifetimeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedInheritVelocityModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.InheritVelocityModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedInheritVelocityModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedLightsModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.LightsModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedLightsModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedMainModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.MainModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedMainModule<Guid>));
            // MinMaxCurve and MinMaxGradient are the value holders the particle module surrogates
            // refer to, so they need their own pairs alongside the modules.
            model.Add(typeof(PersistentParticleSystemNestedMinMaxCurve<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.MinMaxCurve), false).SetSurrogate(typeof(PersistentParticleSystemNestedMinMaxCurve<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedMinMaxGradient<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.MinMaxGradient), false).SetSurrogate(typeof(PersistentParticleSystemNestedMinMaxGradient<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedNoiseModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.NoiseModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedNoiseModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedRotationBySpeedModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.RotationBySpeedModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedRotationBySpeedModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedRotationOverLifetimeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.RotationOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedRotationOverLifetimeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedShapeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ShapeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedShapeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedSizeBySpeedModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.SizeBySpeedModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedSizeBySpeedModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedSizeOverLifetimeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.SizeOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedSizeOverLifetimeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedSubEmittersModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.SubEmittersModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedSubEmittersModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedTrailModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.TrailModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedTrailModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedTriggerModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.TriggerModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedTriggerModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedVelocityOverLifetimeModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.VelocityOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedVelocityOverLifetimeModule<Guid>));
            model.Add(typeof(PersistentParticleSystemNestedTextureSheetAnimationModule<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.TextureSheetAnimationModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedTextureSheetAnimationModule<Guid>));
            // Quaternion and Rect complete the geometric value types.
            model.Add(typeof(PersistentQuaternion<Guid>), true);
            model.Add(typeof(Quaternion), false).SetSurrogate(typeof(PersistentQuaternion<Guid>));
            model.Add(typeof(PersistentRect<Guid>), true);
            model.Add(typeof(UnityEngine.Rect), false).SetSurrogate(typeof(PersistentRect<Guid>));
            // The Scene surrogate comes from namespace UnityEngine.SceneManagement.Battlehub.SL2,
            // which is not in the usings, so both sides of this pair are written with full names.
            model.Add(typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<Guid>), true);
            model.Add(typeof(UnityEngine.SceneManagement.Scene), false).SetSurrogate(typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<Guid>));
            model.Add(typeof(PersistentSpriteState<Guid>), true);
            model.Add(typeof(SpriteState), false).SetSurrogate(typeof(PersistentSpriteState<Guid>));
            model.Add(typeof(PersistentTreeInstance<Guid>), true);
            model.Add(typeof(TreeInstance), false).SetSurrogate(typeof(PersistentTreeInstance<Guid>));
            model.Add(typeof(PersistentTreePrototype<Guid>), true);
            model.Add(typeof(TreePrototype), false).SetSurrogate(typeof(PersistentTreePrototype<Guid>));
            // Both are PersistentUnityEventBase subtypes (1026 and 1025) and are registered here
            // without a paired Unity type.
            model.Add(typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<Guid>), true);
            model.Add(typeof(PersistentUnityEvent<Guid>), true);
            // Burst is another nested ParticleSystem type, referred to by the emission module
            // surrogate.
            model.Add(typeof(PersistentParticleSystemNestedBurst<Guid>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.Burst), false).SetSurrogate(typeof(PersistentParticleSystemNestedBurst<Guid>));
            // Unlike most pairs, the surrogated type here is a class from Battlehub.RTEditor
            // rather than a Unity type, and the full name avoids the namespace lookup problem
            // described for global:: above.
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<Guid>), true);
            model.Add(typeof(global::Battlehub.RTEditor.RuntimeAnimationProperty), false).SetSurrogate(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<Guid>));
            // Humanoid avatar data: HumanBone, HumanDescription, HumanLimit and SkeletonBone each
            // get their own surrogate.
            model.Add(typeof(PersistentHumanBone<Guid>), true);
            model.Add(typeof(HumanBone), false).SetSurrogate(typeof(PersistentHumanBone<Guid>));
            model.Add(typeof(PersistentHumanDescription<Guid>), true);
            model.Add(typeof(HumanDescription), false).SetSurrogate(typeof(PersistentHumanDescription<Guid>));
            model.Add(typeof(PersistentHumanLimit<Guid>), true);
            model.Add(typeof(HumanLimit), false).SetSurrogate(typeof(PersistentHumanLimit<Guid>));
            model.Add(typeof(PersistentSkeletonBone<Guid>), true);
            model.Add(typeof(SkeletonBone), false).SetSurrogate(typeof(PersistentSkeletonBone<Guid>));
            // Base of all the persistent event types, with contiguous numbers from 1025 to 1031.
            // Some of these subtypes were already added above; here they are only linked to this
            // base.
            model.Add(typeof(PersistentUnityEventBase<Guid>), true)
                .AddSubType(1025, typeof(PersistentUnityEvent<Guid>))
                .AddSubType(1026, typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<Guid>))
                .AddSubType(1027, typeof(PersistentMaskableGraphicNestedCullStateChangedEvent<Guid>))
                .AddSubType(1028, typeof(PersistentToggleNestedToggleEvent<Guid>))
                .AddSubType(1029, typeof(PersistentDropdownNestedDropdownEvent<Guid>))
                .AddSubType(1030, typeof(PersistentScrollbarNestedScrollEvent<Guid>))
                .AddSubType(1031, typeof(PersistentScrollRectNestedScrollRectEvent<Guid>));
            // The dropdown, scrollbar and scroll-rect event types are leaves of the UnityEventBase
            // tree at 1029 to 1031.
            model.Add(typeof(PersistentDropdownNestedDropdownEvent<Guid>), true);
            model.Add(typeof(PersistentDropdownNestedOptionData<Guid>), true);
            // Dropdown.OptionData is nested in UnityEngine.UI.Dropdown, hence the nested-style
            // surrogate name.
            model.Add(typeof(UnityEngine.UI.Dropdown.OptionData), false).SetSurrogate(typeof(PersistentDropdownNestedOptionData<Guid>));
            model.Add(typeof(PersistentScrollbarNestedScrollEvent<Guid>), true);
            model.Add(typeof(PersistentScrollRectNestedScrollRectEvent<Guid>), true);
            // Type from the GamePlayEvent namespace, written with its namespace so it is not
            // confused with another BaseOption in scope.
            model.Add(typeof(PersistentBaseOption<Guid>), true);
            model.Add(typeof(GamePlayEvent.BaseOption), false).SetSurrogate(typeof(PersistentBaseOption<Guid>));
            // The remaining pairs map project-level data types to surrogates in namespace
            // Battlehub.SL2, using the same true-then-false pattern as the engine types.
            model.Add(typeof(global::Battlehub.SL2.PersistentClueRecord<Guid>), true);
            model.Add(typeof(ClueRecord), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentClueRecord<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentGameHallData<Guid>), true);
            model.Add(typeof(GameHallData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentGameHallData<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentHallWorldInstance<Guid>), true);
            model.Add(typeof(HallWorldInstance), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentHallWorldInstance<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentHangingPointData<Guid>), true);
            model.Add(typeof(HangingPointData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentHangingPointData<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentHeadIconData<Guid>), true);
            model.Add(typeof(HeadIconData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentHeadIconData<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentLocalizationKeyData<Guid>), true);
            model.Add(typeof(LocalizationKeyData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentLocalizationKeyData<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentMapConfig<Guid>), true);
            model.Add(typeof(MapConfig), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentMapConfig<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentMOD_Pack_MainHall<Guid>), true);
            model.Add(typeof(MOD_Pack_MainHall), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentMOD_Pack_MainHall<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentMODLocalizationData<Guid>), true);
            model.Add(typeof(MODLocalizationData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentMODLocalizationData<Guid>));
            // ProBuilderIntegration value types PBAutoUnwrapSettings and PBFace, surrogated like
            // the engine structs.
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBAutoUnwrapSettings<Guid>), true);
            model.Add(typeof(PBAutoUnwrapSettings), false).SetSurrogate(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBAutoUnwrapSettings<Guid>));
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBFace<Guid>), true);
            model.Add(typeof(PBFace), false).SetSurrogate(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBFace<Guid>));
            // RectOffset is a UnityEngine class holding padding values; its surrogate is in the
            // imported namespaces, so no prefix is needed.
            model.Add(typeof(PersistentRectOffset<Guid>), true);
            model.Add(typeof(RectOffset), false).SetSurrogate(typeof(PersistentRectOffset<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentRoleMoveStateData<Guid>), true);
            model.Add(typeof(RoleMoveStateData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentRoleMoveStateData<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentSpriteAnimationData<Guid>), true);
            model.Add(typeof(SpriteAnimationData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentSpriteAnimationData<Guid>));
            model.Add(typeof(global::Battlehub.SL2.PersistentTextureResourceReference<Guid>), true);
            model.Add(typeof(TextureResourceReference), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentTextureResourceReference<Guid>));
            // Last Guid pair. Everything after this repeats the scheme for long.
            model.Add(typeof(global::Battlehub.SL2.PersistentRoleModelData<Guid>), true);
            model.Add(typeof(RoleModelData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentRoleModelData<Guid>));

            // Root of the long tree. PersistentObject<long> and PersistentObject<Guid> are
            // distinct closed generic types, so nothing registered above applies here. The subtype
            // numbers match the Guid root one for one. A subtype added to one tree needs its own
            // entry in the other.
            model.Add(typeof(PersistentObject<long>), true)
    .AddSubType(1025, typeof(PersistentGameObject<long>))
    .AddSubType(1028, typeof(PersistentMaterial<long>))
    .AddSubType(1029, typeof(PersistentComponent<long>))
    .AddSubType(1030, typeof(PersistentMesh<long>))
    .AddSubType(1032, typeof(PersistentTexture<long>))
    .AddSubType(1033, typeof(PersistentFlare<long>))
    .AddSubType(1034, typeof(PersistentPhysicMaterial<long>))
    .AddSubType(1037, typeof(PersistentSprite<long>))
    .AddSubType(1042, typeof(PersistentAvatar<long>))
    .AddSubType(1043, typeof(PersistentRuntimeAnimatorController<long>))
    .AddSubType(1044, typeof(PersistentFont<long>))
    .AddSubType(1045, typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<long>))
    .AddSubType(1046, typeof(PersistentTerrainData<long>))
    .AddSubType(1047, typeof(PersistentTerrainLayer<long>))
    .AddSubType(1048, typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<long>))
    .AddSubType(1049, typeof(PersistentAudioClip<long>))
    .AddSubType(1050, typeof(PersistentAudioMixer<long>))
    .AddSubType(1051, typeof(PersistentAudioMixerGroup<long>))
    .AddSubType(1052, typeof(PersistentTMP_ColorGradient<long>))
    .AddSubType(1055, typeof(PersistentTMP_StyleSheet<long>))
    .AddSubType(1056, typeof(PersistentTMP_Asset<long>))
    .AddSubType(1057, typeof(PersistentVolumeComponent<long>))
    .AddSubType(1058, typeof(PersistentVolumeProfile<long>))

    ;

            // Same role as the Guid GameObject entry; the generic argument is the only difference.
            model.Add(typeof(PersistentGameObject<long>), true);

            // Same numbers as the Guid renderer tree; for example, SkinnedMeshRenderer<long> is
            // 1026 here too.
            model.Add(typeof(PersistentRenderer<long>), true)
                .AddSubType(1025, typeof(PersistentMeshRenderer<long>))
                .AddSubType(1026, typeof(PersistentSkinnedMeshRenderer<long>))
                .AddSubType(1027, typeof(PersistentParticleSystemRenderer<long>))
                .AddSubType(1028, typeof(PersistentSpriteRenderer<long>))
                .AddSubType(1029, typeof(PersistentLineRenderer<long>));


            model.Add(typeof(PersistentMeshRenderer<long>), true);
            model.Add(typeof(PersistentMeshFilter<long>), true);



            model.Add(typeof(PersistentSkinnedMeshRenderer<long>), true);


            model.Add(typeof(PersistentMesh<long>), true);
            model.Add(typeof(PersistentMaterial<long>), true);

            // Component subtype 1029, matching the Guid tree.
            model.Add(typeof(PersistentRigidbody<long>), true);

            model.Add(typeof(PersistentBoxCollider<long>), true);
            model.Add(typeof(PersistentSphereCollider<long>), true);
            model.Add(typeof(PersistentCapsuleCollider<long>), true);
            model.Add(typeof(PersistentMeshCollider<long>), true);

            model.Add(typeof(PersistentCamera<long>), true);

            model.Add(typeof(PersistentAudioClip<long>), true);
            model.Add(typeof(PersistentAudioSource<long>), true);

            model.Add(typeof(PersistentLight<long>), true);

            model.Add(typeof(PersistentAnimator<long>), true);
            model.Add(typeof(PersistentAudioListener<long>), true);

            model.Add(typeof(PersistentAudioMixer<long>), true);
            model.Add(typeof(PersistentAudioMixerGroup<long>), true);

            model.Add(typeof(PersistentAvatar<long>), true);

            // Start of the long input-module chain, matching the Guid chain level for level.
            model.Add(typeof(PersistentBaseInputModule<long>), true)
                .AddSubType(1025, typeof(PersistentPointerInputModule<long>))
                ;

            model.Add(typeof(PersistentBaseMeshEffect<long>), true)
                .AddSubType(1025, typeof(PersistentShadow<long>))
                ;

            model.Add(typeof(PersistentBaseRaycaster<long>), true)
                .AddSubType(1025, typeof(PersistentGraphicRaycaster<long>))
                ;

            // Behaviour subtypes for long, using the same numbers and the same gap at 1028 and
            // 1029.
            model.Add(typeof(PersistentBehaviour<long>), true)
                .AddSubType(1025, typeof(PersistentCamera<long>))
                .AddSubType(1026, typeof(PersistentLight<long>))
                .AddSubType(1027, typeof(PersistentMonoBehaviour<long>))
                .AddSubType(1030, typeof(PersistentAnimator<long>))
                .AddSubType(1031, typeof(PersistentCanvas<long>))
                .AddSubType(1032, typeof(PersistentSkybox<long>))
                .AddSubType(1033, typeof(PersistentTerrain<long>))
                .AddSubType(1034, typeof(PersistentAudioSource<long>))
                .AddSubType(1035, typeof(PersistentAudioListener<long>))
                .AddSubType(1036, typeof(PersistentParticleSystemForceField<long>))
                ;


            // Long collider tree; a TerrainCollider<long> from the root is again 1029, 1030, 1029.
            model.Add(typeof(PersistentCollider<long>), true)
                .AddSubType(1025, typeof(PersistentBoxCollider<long>))
                .AddSubType(1026, typeof(PersistentSphereCollider<long>))
                .AddSubType(1027, typeof(PersistentCapsuleCollider<long>))
                .AddSubType(1028, typeof(PersistentMeshCollider<long>))
                .AddSubType(1029, typeof(PersistentTerrainCollider<long>))

                ;

            // Long Component branch, entered from PersistentObject<long> at 1029.
            model.Add(typeof(PersistentComponent<long>), true)
                .AddSubType(1025, typeof(PersistentRenderer<long>))
                .AddSubType(1026, typeof(PersistentTransform<long>))
                .AddSubType(1027, typeof(PersistentMeshFilter<long>))
                .AddSubType(1028, typeof(PersistentBehaviour<long>))
                .AddSubType(1029, typeof(PersistentRigidbody<long>))
                .AddSubType(1030, typeof(PersistentCollider<long>))
                .AddSubType(1031, typeof(PersistentParticleSystem<long>))
                ;


            model.Add(typeof(PersistentEventSystem<long>), true);

            model.Add(typeof(PersistentFlare<long>), true);
            model.Add(typeof(PersistentFont<long>), true);


            // Only MaskableGraphic is registered, at 1027, as in the Guid tree.
            model.Add(typeof(PersistentGraphic<long>), true)
                .AddSubType(1027, typeof(PersistentMaskableGraphic<long>))
                ;

            model.Add(typeof(PersistentGraphicRaycaster<long>), true);
            model.Add(typeof(PersistentImage<long>), true);
            model.Add(typeof(PersistentLineRenderer<long>), true);


            // Long MonoBehaviour subtree with the same spread of numbers, up to 1251.
            model.Add(typeof(PersistentMonoBehaviour<long>), true)
                .AddSubType(1026, typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<long>))
                .AddSubType(1028, typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<long>))
                .AddSubType(1039, typeof(PersistentUIBehaviour<long>))
                .AddSubType(1040, typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<long>))
                .AddSubType(1041, typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRTSLInclude<long>))
                .AddSubType(1042, typeof(global::Battlehub.RTBuilder.Battlehub.SL2.PersistentMaterialPalette<long>))
                .AddSubType(1046, typeof(PersistentPBMesh<long>))
                .AddSubType(1047, typeof(PersistentPBPolyShape<long>))
                .AddSubType(1048, typeof(PersistentTerrainBrushSource<long>))
                .AddSubType(1049, typeof(PersistentTerrainToolState<long>))
                .AddSubType(1068, typeof(global::Battlehub.SL2.PersistentMOD_MonoBehaviour<long>))
                .AddSubType(1242, typeof(PersistentVolume<long>))
                .AddSubType(1251, typeof(global::Battlehub.SL2.PersistentRTERoleModelConfig<long>))
                ;


            model.Add(typeof(PersistentOutline<long>), true);
            model.Add(typeof(PersistentParticleSystem<long>), true);
            model.Add(typeof(PersistentParticleSystemRenderer<long>), true);
            model.Add(typeof(PersistentPhysicMaterial<long>), true);

            model.Add(typeof(PersistentPointerInputModule<long>), true)
                .AddSubType(1025, typeof(PersistentStandaloneInputModule<long>))
                ;


            model.Add(typeof(PersistentRectTransform<long>), true);
            model.Add(typeof(PersistentRenderTexture<long>), true);
            model.Add(typeof(PersistentRuntimeAnimatorController<long>), true);

            // Shadow is both a leaf of BaseMeshEffect and the base of Outline here too.
            model.Add(typeof(PersistentShadow<long>), true)
                .AddSubType(1025, typeof(PersistentOutline<long>))
                ;


            model.Add(typeof(PersistentTerrain<long>), true);
            model.Add(typeof(PersistentTerrainData<long>), true);

            model.Add(typeof(PersistentSkybox<long>), true);

            model.Add(typeof(PersistentSpriteRenderer<long>), true);
            model.Add(typeof(PersistentStandaloneInputModule<long>), true);


            model.Add(typeof(PersistentTerrainCollider<long>), true);

            // Texture branch for long, with RenderTexture, Texture2D and Texture3D at 1025 to
            // 1027.
            model.Add(typeof(PersistentTexture<long>), true)
                .AddSubType(1025, typeof(PersistentRenderTexture<long>))
                .AddSubType(1026, typeof(PersistentTexture2D<long>))
                .AddSubType(1027, typeof(PersistentTexture3D<long>))
                ;

            model.Add(typeof(PersistentTexture2D<long>), true);
            model.Add(typeof(PersistentTexture3D<long>), true);

            // A RectTransform<long> is nested under 1029, 1026, 1025.
            model.Add(typeof(PersistentTransform<long>), true)
                .AddSubType(1025, typeof(PersistentRectTransform<long>))
                ;

            // Uses global:: for the same namespace lookup reason as in the Guid block.
            model.Add(typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<long>), true);
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<long>), true);
            model.Add(typeof(PersistentParticleSystemForceField<long>), true);
            model.Add(typeof(PersistentTerrainLayer<long>), true);


            // RuntimeScene<long> again derives from RuntimePrefab<long> under 1025.
            model.Add(typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<long>), true)
                .AddSubType(1025, typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<long>));

            model.Add(typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<long>), true);

            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<long>), true);
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<long>), true);

            model.Add(typeof(PersistentCanvas<long>), true);
            model.Add(typeof(PersistentSprite<long>), true);
            model.Add(typeof(PersistentGridLayoutGroup<long>), true);
            model.Add(typeof(PersistentHorizontalLayoutGroup<long>), true);
            model.Add(typeof(PersistentHorizontalOrVerticalLayoutGroup<long>), true)
                .AddSubType(1025, typeof(PersistentHorizontalLayoutGroup<long>))
                .AddSubType(1026, typeof(PersistentVerticalLayoutGroup<long>))
                ;

            model.Add(typeof(PersistentLayoutElement<long>), true);

            // Long layout-group tree; the vertical group is again seven nested levels below the
            // root.
            model.Add(typeof(PersistentLayoutGroup<long>), true)
                .AddSubType(1025, typeof(PersistentGridLayoutGroup<long>))
                .AddSubType(1026, typeof(PersistentHorizontalOrVerticalLayoutGroup<long>))
                ;

            model.Add(typeof(PersistentText<long>), true);

            model.Add(typeof(PersistentVerticalLayoutGroup<long>), true);
            model.Add(typeof(PersistentToggleGroup<long>), true);
            model.Add(typeof(PersistentToggle<long>), true);


            // Same shape as the Guid MaskableGraphic tree, with TMP_Text at 1027.
            model.Add(typeof(PersistentMaskableGraphic<long>), true)
                .AddSubType(1025, typeof(PersistentImage<long>))
                .AddSubType(1026, typeof(PersistentText<long>))
                .AddSubType(1027, typeof(PersistentTMP_Text<long>));

            model.Add(typeof(PersistentTextMeshProUGUI<long>), true);

            // TMP asset branch for long.
            model.Add(typeof(PersistentTMP_Asset<long>), true)
                .AddSubType(1025, typeof(PersistentTMP_FontAsset<long>))
                .AddSubType(1026, typeof(PersistentTMP_SpriteAsset<long>));

            model.Add(typeof(PersistentTMP_ColorGradient<long>), true);
            model.Add(typeof(PersistentTMP_FontAsset<long>), true);
            model.Add(typeof(PersistentTMP_SpriteAsset<long>), true);
            model.Add(typeof(PersistentTMP_StyleSheet<long>), true);

            model.Add(typeof(PersistentTMP_Text<long>), true)
                .AddSubType(1025, typeof(PersistentTextMeshProUGUI<long>))
                ;

            model.Add(typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRTSLInclude<long>), true);
            model.Add(typeof(PersistentDropdown<long>), true);
            model.Add(typeof(PersistentMask<long>), true);
            model.Add(typeof(PersistentScrollbar<long>), true);
            model.Add(typeof(PersistentScrollRect<long>), true);


            // UIBehaviour subtypes for long, 1025 to 1035.
            model.Add(typeof(PersistentUIBehaviour<long>), true)
                .AddSubType(1025, typeof(PersistentGraphic<long>))
                .AddSubType(1026, typeof(PersistentSelectable<long>))
                .AddSubType(1027, typeof(PersistentBaseRaycaster<long>))
                .AddSubType(1028, typeof(PersistentEventSystem<long>))
                .AddSubType(1029, typeof(PersistentBaseInputModule<long>))
                .AddSubType(1030, typeof(PersistentBaseMeshEffect<long>))
                .AddSubType(1031, typeof(PersistentToggleGroup<long>))
                .AddSubType(1032, typeof(PersistentLayoutElement<long>))
                .AddSubType(1033, typeof(PersistentLayoutGroup<long>))
                .AddSubType(1034, typeof(PersistentScrollRect<long>))
                .AddSubType(1035, typeof(PersistentMask<long>))
                ;

            // As in the Guid tree, the first number used is 1026.
            model.Add(typeof(PersistentSelectable<long>), true)
                .AddSubType(1026, typeof(PersistentToggle<long>))
                .AddSubType(1027, typeof(PersistentDropdown<long>))
                .AddSubType(1028, typeof(PersistentScrollbar<long>))
                ;

            model.Add(typeof(global::Battlehub.RTBuilder.Battlehub.SL2.PersistentMaterialPalette<long>), true);

            // RTE_AutoLoad<long> is reached through MonoBehaviour 1068 and then 1056.
            model.Add(typeof(global::Battlehub.SL2.PersistentMOD_MonoBehaviour<long>), true)
                .AddSubType(1056, typeof(global::Battlehub.SL2.PersistentRTE_AutoLoad<long>));


            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBMesh<long>), true);
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBPolyShape<long>), true);
            model.Add(typeof(global::Battlehub.RTTerrain.Battlehub.SL2.PersistentTerrainBrushSource<long>), true);
            model.Add(typeof(global::Battlehub.RTTerrain.Battlehub.SL2.PersistentTerrainToolState<long>), true);

            model.Add(typeof(PersistentVolume<long>), true);
            model.Add(typeof(PersistentVolumeComponent<long>), true);
            model.Add(typeof(PersistentVolumeProfile<long>), true);


            model.Add(typeof(global::Battlehub.SL2.PersistentRTE_AutoLoad<long>), true);

            model.Add(typeof(global::Battlehub.SL2.PersistentRTERoleModelConfig<long>), true);

            // The long surrogate pairs start here, one per Unity or project type, in the same
            // order as the Guid pairs.
            model.Add(typeof(PersistentFontAssetCreationSettings<long>), true);
            // FontAssetCreationSettings was already given a surrogate in the Guid block, and this
            // call names the long variant for the same Unity type.
            model.Add(typeof(FontAssetCreationSettings), false).SetSurrogate(typeof(PersistentFontAssetCreationSettings<long>));
            model.Add(typeof(PersistentVertexGradient<long>), true);
            model.Add(typeof(VertexGradient), false).SetSurrogate(typeof(PersistentVertexGradient<long>));
            model.Add(typeof(PersistentColorBlock<long>), true);
            model.Add(typeof(ColorBlock), false).SetSurrogate(typeof(PersistentColorBlock<long>));
            model.Add(typeof(PersistentToggleNestedToggleEvent<long>), true);
            // The Unity math structs get the long surrogates here, in the same sequence as above.
            model.Add(typeof(PersistentVector2<long>), true);
            model.Add(typeof(Vector2), false).SetSurrogate(typeof(PersistentVector2<long>));
            model.Add(typeof(PersistentVector3<long>), true);
            model.Add(typeof(Vector3), false).SetSurrogate(typeof(PersistentVector3<long>));
            model.Add(typeof(PersistentVector4<long>), true);
            model.Add(typeof(Vector4), false).SetSurrogate(typeof(PersistentVector4<long>));
            model.Add(typeof(PersistentColor<long>), true);
            model.Add(typeof(Color), false).SetSurrogate(typeof(PersistentColor<long>));
            model.Add(typeof(PersistentColor32<long>), true);
            model.Add(typeof(Color32), false).SetSurrogate(typeof(PersistentColor32<long>));
            model.Add(typeof(PersistentMatrix4x4<long>), true);
            model.Add(typeof(Matrix4x4), false).SetSurrogate(typeof(PersistentMatrix4x4<long>));
            model.Add(typeof(PersistentAnimationCurve<long>), true);
            model.Add(typeof(AnimationCurve), false).SetSurrogate(typeof(PersistentAnimationCurve<long>));
            model.Add(typeof(PersistentAnimationTriggers<long>), true);
            model.Add(typeof(AnimationTriggers), false).SetSurrogate(typeof(PersistentAnimationTriggers<long>));
            model.Add(typeof(PersistentBoneWeight<long>), true);
            model.Add(typeof(BoneWeight), false).SetSurrogate(typeof(PersistentBoneWeight<long>));
            model.Add(typeof(PersistentBounds<long>), true);
            model.Add(typeof(UnityEngine.Bounds), false).SetSurrogate(typeof(PersistentBounds<long>));
            model.Add(typeof(PersistentDetailPrototype<long>), true);
            model.Add(typeof(UnityEngine.DetailPrototype), false).SetSurrogate(typeof(PersistentDetailPrototype<long>));
            model.Add(typeof(PersistentGradient<long>), true);
            model.Add(typeof(UnityEngine.Gradient), false).SetSurrogate(typeof(PersistentGradient<long>));
            model.Add(typeof(PersistentGradientAlphaKey<long>), true);
            model.Add(typeof(UnityEngine.GradientAlphaKey), false).SetSurrogate(typeof(PersistentGradientAlphaKey<long>));
            model.Add(typeof(PersistentGradientColorKey<long>), true);
            model.Add(typeof(GradientColorKey), false).SetSurrogate(typeof(PersistentGradientColorKey<long>));
            model.Add(typeof(PersistentKeyframe<long>), true);
            model.Add(typeof(UnityEngine.Keyframe), false).SetSurrogate(typeof(PersistentKeyframe<long>));
            model.Add(typeof(PersistentLayerMask<long>), true);
            model.Add(typeof(LayerMask), false).SetSurrogate(typeof(PersistentLayerMask<long>));
            model.Add(typeof(PersistentLightBakingOutput<long>), true);
            model.Add(typeof(LightBakingOutput), false).SetSurrogate(typeof(PersistentLightBakingOutput<long>));
            model.Add(typeof(PersistentMaskableGraphicNestedCullStateChangedEvent<long>), true);
            model.Add(typeof(PersistentNavigation<long>), true);
            model.Add(typeof(Navigation), false).SetSurrogate(typeof(PersistentNavigation<long>));
            // The ParticleSystem module pairs repeat with the long-keyed nested surrogates.
            model.Add(typeof(PersistentParticleSystemNestedCollisionModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.CollisionModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedCollisionModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedColorBySpeedModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ColorBySpeedModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedColorBySpeedModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedColorOverLifetimeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ColorOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedColorOverLifetimeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedCustomDataModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.CustomDataModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedCustomDataModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedEmissionModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.EmissionModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedEmissionModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedExternalForcesModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ExternalForcesModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedExternalForcesModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedForceOverLifetimeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ForceOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedForceOverLifetimeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedInheritVelocityModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.InheritVelocityModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedInheritVelocityModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedLightsModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.LightsModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedLightsModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedMainModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.MainModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedMainModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedMinMaxCurve<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.MinMaxCurve), false).SetSurrogate(typeof(PersistentParticleSystemNestedMinMaxCurve<long>));
            model.Add(typeof(PersistentParticleSystemNestedMinMaxGradient<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.MinMaxGradient), false).SetSurrogate(typeof(PersistentParticleSystemNestedMinMaxGradient<long>));
            model.Add(typeof(PersistentParticleSystemNestedNoiseModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.NoiseModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedNoiseModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedRotationBySpeedModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.RotationBySpeedModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedRotationBySpeedModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedRotationOverLifetimeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.RotationOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedRotationOverLifetimeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedShapeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.ShapeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedShapeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedSizeBySpeedModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.SizeBySpeedModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedSizeBySpeedModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedSizeOverLifetimeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.SizeOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedSizeOverLifetimeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedSubEmittersModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.SubEmittersModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedSubEmittersModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedTrailModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.TrailModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedTrailModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedTriggerModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.TriggerModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedTriggerModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedVelocityOverLifetimeModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.VelocityOverLifetimeModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedVelocityOverLifetimeModule<long>));
            model.Add(typeof(PersistentParticleSystemNestedTextureSheetAnimationModule<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.TextureSheetAnimationModule), false).SetSurrogate(typeof(PersistentParticleSystemNestedTextureSheetAnimationModule<long>));
            // Quaternion, Rect and Scene pairs for long.
            model.Add(typeof(PersistentQuaternion<long>), true);
            model.Add(typeof(Quaternion), false).SetSurrogate(typeof(PersistentQuaternion<long>));
            model.Add(typeof(PersistentRect<long>), true);
            model.Add(typeof(UnityEngine.Rect), false).SetSurrogate(typeof(PersistentRect<long>));
            model.Add(typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<long>), true);
            model.Add(typeof(UnityEngine.SceneManagement.Scene), false).SetSurrogate(typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<long>));
            model.Add(typeof(PersistentSpriteState<long>), true);
            model.Add(typeof(SpriteState), false).SetSurrogate(typeof(PersistentSpriteState<long>));
            model.Add(typeof(PersistentTreeInstance<long>), true);
            model.Add(typeof(TreeInstance), false).SetSurrogate(typeof(PersistentTreeInstance<long>));
            model.Add(typeof(PersistentTreePrototype<long>), true);
            model.Add(typeof(TreePrototype), false).SetSurrogate(typeof(PersistentTreePrototype<long>));
            model.Add(typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<long>), true);
            model.Add(typeof(PersistentUnityEvent<long>), true);
            model.Add(typeof(PersistentParticleSystemNestedBurst<long>), true);
            model.Add(typeof(UnityEngine.ParticleSystem.Burst), false).SetSurrogate(typeof(PersistentParticleSystemNestedBurst<long>));
            model.Add(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<long>), true);
            model.Add(typeof(global::Battlehub.RTEditor.RuntimeAnimationProperty), false).SetSurrogate(typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<long>));
            model.Add(typeof(PersistentHumanBone<long>), true);
            model.Add(typeof(HumanBone), false).SetSurrogate(typeof(PersistentHumanBone<long>));
            model.Add(typeof(PersistentHumanDescription<long>), true);
            model.Add(typeof(HumanDescription), false).SetSurrogate(typeof(PersistentHumanDescription<long>));
            model.Add(typeof(PersistentHumanLimit<long>), true);
            model.Add(typeof(HumanLimit), false).SetSurrogate(typeof(PersistentHumanLimit<long>));
            model.Add(typeof(PersistentSkeletonBone<long>), true);
            model.Add(typeof(SkeletonBone), false).SetSurrogate(typeof(PersistentSkeletonBone<long>));
            // Long event-base tree, numbers 1025 to 1031 as in the Guid tree.
            model.Add(typeof(PersistentUnityEventBase<long>), true)
                .AddSubType(1025, typeof(PersistentUnityEvent<long>))
                .AddSubType(1026, typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<long>))
                .AddSubType(1027, typeof(PersistentMaskableGraphicNestedCullStateChangedEvent<long>))
                .AddSubType(1028, typeof(PersistentToggleNestedToggleEvent<long>))
                .AddSubType(1029, typeof(PersistentDropdownNestedDropdownEvent<long>))
                .AddSubType(1030, typeof(PersistentScrollbarNestedScrollEvent<long>))
                .AddSubType(1031, typeof(PersistentScrollRectNestedScrollRectEvent<long>));
            model.Add(typeof(PersistentDropdownNestedDropdownEvent<long>), true);
            model.Add(typeof(PersistentDropdownNestedOptionData<long>), true);
            // Dropdown.OptionData paired with the long surrogate.
            model.Add(typeof(UnityEngine.UI.Dropdown.OptionData), false).SetSurrogate(typeof(PersistentDropdownNestedOptionData<long>));
            model.Add(typeof(PersistentScrollbarNestedScrollEvent<long>), true);
            model.Add(typeof(PersistentScrollRectNestedScrollRectEvent<long>), true);
            model.Add(typeof(PersistentBaseOption<long>), true);
            // Project data types paired with their long surrogates from Battlehub.SL2 and
            // ProBuilderIntegration.
            model.Add(typeof(GamePlayEvent.BaseOption), false).SetSurrogate(typeof(PersistentBaseOption<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentClueRecord<long>), true);
            model.Add(typeof(ClueRecord), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentClueRecord<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentGameHallData<long>), true);
            model.Add(typeof(GameHallData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentGameHallData<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentHallWorldInstance<long>), true);
            model.Add(typeof(HallWorldInstance), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentHallWorldInstance<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentHangingPointData<long>), true);
            model.Add(typeof(HangingPointData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentHangingPointData<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentHeadIconData<long>), true);
            model.Add(typeof(HeadIconData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentHeadIconData<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentLocalizationKeyData<long>), true);
            model.Add(typeof(LocalizationKeyData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentLocalizationKeyData<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentMapConfig<long>), true);
            model.Add(typeof(MapConfig), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentMapConfig<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentMOD_Pack_MainHall<long>), true);
            model.Add(typeof(MOD_Pack_MainHall), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentMOD_Pack_MainHall<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentMODLocalizationData<long>), true);
            model.Add(typeof(MODLocalizationData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentMODLocalizationData<long>));
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBAutoUnwrapSettings<long>), true);
            model.Add(typeof(PBAutoUnwrapSettings), false).SetSurrogate(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBAutoUnwrapSettings<long>));
            model.Add(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBFace<long>), true);
            model.Add(typeof(PBFace), false).SetSurrogate(typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBFace<long>));
            model.Add(typeof(PersistentRectOffset<long>), true);
            model.Add(typeof(RectOffset), false).SetSurrogate(typeof(PersistentRectOffset<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentRoleMoveStateData<long>), true);
            model.Add(typeof(RoleMoveStateData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentRoleMoveStateData<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentSpriteAnimationData<long>), true);
            model.Add(typeof(SpriteAnimationData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentSpriteAnimationData<long>));
            model.Add(typeof(global::Battlehub.SL2.PersistentTextureResourceReference<long>), true);
            model.Add(typeof(TextureResourceReference), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentTextureResourceReference<long>));
            // Final registration of the method; after it returns, the model holds both the Guid
            // and long hierarchies.
            model.Add(typeof(global::Battlehub.SL2.PersistentRoleModelData<long>), true);
            model.Add(typeof(RoleModelData), false).SetSurrogate(typeof(global::Battlehub.SL2.PersistentRoleModelData<long>));

        }

    }
}
