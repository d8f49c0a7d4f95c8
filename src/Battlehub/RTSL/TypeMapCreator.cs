/*
 * Builds the table that pairs engine, UI, text, rendering, editor and game types with their
 * persistent counterpart types, each with two fixed Guid values. A static hook runs while the
 * player's subsystems register and installs a factory lambda with IOC as the fallback for
 * ITypeMapCreator. Code that gets hold of that creator then passes an ITypeMap to Create, which
 * pushes every pair into the map through Register in one straight run. The class has no fields, so
 * every instance does the same work and each Create call repeats every registration.
 */
using System;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using UnityEngine;

namespace Battlehub.RTSL
{
    /// <summary>
    /// Stateless implementation of ITypeMapCreator. Its only instance behaviour is the explicitly
    /// implemented Create, so a caller must hold the object as ITypeMapCreator to reach it. No
    /// constructor is declared, so the fallback lambda uses the compiler-supplied parameterless
    /// one.
    /// </summary>
    public class TypeMapCreator : ITypeMapCreator
    {
        /// <summary>
        /// SubsystemRegistration is the earliest RuntimeInitializeLoadType, run before the first
        /// scene loads and before any Awake, so the fallback is set before scene code can ask IOC
        /// for ITypeMapCreator. Unity finds the method through the attribute, which is why it can
        /// stay private and have no callers in code.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void Register()
        {
            // The fallback is removed and then set again, so the lambda below is the one in place
            // when this method returns. This matters when static state from an earlier run
            // survives in the same process, as it can in the editor when domain reload is turned
            // off between play sessions.
            IOC.UnregisterFallback<ITypeMapCreator>();
            // The lambda builds a new TypeMapCreator each time it is invoked. Since the class
            // holds no state, it makes no difference how many instances IOC ends up creating; each
            // one registers the same table.
            IOC.RegisterFallback<ITypeMapCreator>(() => new TypeMapCreator());
        }

        /// <summary>
        /// Makes one Register call per line, in the order written, with no branches, loops or
        /// return value; every result lives in typeMap. A null typeMap throws
        /// NullReferenceException at the first call. If a Register call throws, the lines after it
        /// are skipped and nothing here undoes the earlier ones. Whether calling Create twice on
        /// one map is harmless is decided by ITypeMap.Register, not by this method.
        /// </summary>
        void ITypeMapCreator.Create(ITypeMap typeMap)
        {
            // Every call has the same shape: the runtime type, then the open generic definition of
            // its persistent type (the empty angle brackets leave the type argument unsupplied
            // here), then two Guid values parsed by the Guid(string) constructor each time Create
            // runs. When editing a literal, keep the 8-4-4-4-12 hexadecimal form, or that
            // constructor throws FormatException at that line and the rest of the table is never
            // registered.
            typeMap.Register(typeof(UnityEngine.Object), typeof(UnityEngine.Battlehub.SL2.PersistentObject<>), new Guid("9cdd70ef-9948-4b85-8432-09eaf0faf4b7"), new Guid("b4abccaa-7fd8-4035-8c90-2d46ac7278ed"));
            // Base classes and their derived classes get separate entries, each with its own
            // persistent type. The list is not sorted by inheritance: Component and Behaviour come
            // well below Renderer and MeshRenderer, which derive from them, and Transform comes
            // after RectTransform.
            typeMap.Register(typeof(UnityEngine.GameObject), typeof(UnityEngine.Battlehub.SL2.PersistentGameObject<>), new Guid("2e76e2f0-289d-4c48-936f-56033397359c"), new Guid("163584cb-bfc6-423c-ab02-e43c961af6d6"));
            // All of the arguments are typeof expressions, so every listed type and persistent
            // type must exist when this file compiles. Removing an assembly or package that
            // supplies one of them breaks the build here rather than failing at run time.
            typeMap.Register(typeof(UnityEngine.Renderer), typeof(UnityEngine.Battlehub.SL2.PersistentRenderer<>), new Guid("17bfdd8a-b397-4e52-8a97-4e97840d5703"), new Guid("dbdc3eb1-d638-4604-9b06-8d3898a70da6"));
            typeMap.Register(typeof(UnityEngine.MeshRenderer), typeof(UnityEngine.Battlehub.SL2.PersistentMeshRenderer<>), new Guid("cc07f430-a866-4d47-b67a-6e110e1bbd77"), new Guid("ca2fc5bb-2928-4451-9031-6b0814fde1de"));
            typeMap.Register(typeof(UnityEngine.MeshFilter), typeof(UnityEngine.Battlehub.SL2.PersistentMeshFilter<>), new Guid("49aa11a8-d1b4-4dd1-a211-a4424803439f"), new Guid("7d851c06-d298-4cff-9634-265143b0ea3b"));
            // SkinnedMeshRenderer has its own entry, separate from MeshRenderer and its base
            // Renderer, and Mesh follows right after it. The same separation holds for each
            // derived type in this table.
            typeMap.Register(typeof(UnityEngine.SkinnedMeshRenderer), typeof(UnityEngine.Battlehub.SL2.PersistentSkinnedMeshRenderer<>), new Guid("b3e51931-8e07-4493-a8fe-c3146657ccb7"), new Guid("fef39919-9e1c-4b8a-903d-531bc443fb83"));
            typeMap.Register(typeof(UnityEngine.Mesh), typeof(UnityEngine.Battlehub.SL2.PersistentMesh<>), new Guid("982272c4-0273-45ca-bfed-b5d0817a4e3a"), new Guid("f05395cf-2ab3-458b-ad9c-2b0a12efa34f"));
            typeMap.Register(typeof(UnityEngine.Material), typeof(UnityEngine.Battlehub.SL2.PersistentMaterial<>), new Guid("49a0281a-38ba-48ab-881f-32296c75dcd3"), new Guid("2cfed6cd-9c43-48e4-8982-ef8aa26207d2"));
            // The physics types are spread out: Rigidbody and the concrete collider shapes are
            // here, their abstract base Collider comes further down, and PhysicMaterial and
            // TerrainCollider come later still.
            typeMap.Register(typeof(UnityEngine.Rigidbody), typeof(UnityEngine.Battlehub.SL2.PersistentRigidbody<>), new Guid("94628cf4-c23b-402a-bca1-88c365470cf3"), new Guid("1219093d-34f0-4302-8a56-b98739e5023e"));
            typeMap.Register(typeof(UnityEngine.BoxCollider), typeof(UnityEngine.Battlehub.SL2.PersistentBoxCollider<>), new Guid("054b2788-cd8a-471c-a514-2c3e42fb8ddb"), new Guid("1803418e-463d-4eaf-bf2b-491876650268"));
            typeMap.Register(typeof(UnityEngine.SphereCollider), typeof(UnityEngine.Battlehub.SL2.PersistentSphereCollider<>), new Guid("1f886a21-589c-44e5-90af-06bb2b57a7fd"), new Guid("22637c31-1c25-4a83-9cdb-95185b41cdb6"));
            typeMap.Register(typeof(UnityEngine.CapsuleCollider), typeof(UnityEngine.Battlehub.SL2.PersistentCapsuleCollider<>), new Guid("749fd212-7099-404f-9223-ff68db990b53"), new Guid("aece17a6-f390-43f6-bb30-f563edf77ee1"));
            typeMap.Register(typeof(UnityEngine.MeshCollider), typeof(UnityEngine.Battlehub.SL2.PersistentMeshCollider<>), new Guid("24ae57b8-5e5f-40b0-9c5c-ffd9a044611e"), new Guid("7019a630-1e92-4996-a068-228fc3418794"));
            typeMap.Register(typeof(UnityEngine.Camera), typeof(UnityEngine.Battlehub.SL2.PersistentCamera<>), new Guid("d9a87c76-a0f8-48af-bf09-c2650ee2f8cb"), new Guid("7a9e30a7-9724-4d77-83c0-616dd8c2da4f"));
            // The audio types are split in the same way. AudioClip, AudioSource and AudioListener
            // sit under UnityEngine, while the two mixer types follow under UnityEngine.Audio.
            typeMap.Register(typeof(UnityEngine.AudioClip), typeof(UnityEngine.Battlehub.SL2.PersistentAudioClip<>), new Guid("43063dfa-744f-4064-945b-fbbf00449a03"), new Guid("15ec7951-b5d1-4875-96dc-5431759cf544"));
            typeMap.Register(typeof(UnityEngine.AudioSource), typeof(UnityEngine.Battlehub.SL2.PersistentAudioSource<>), new Guid("ea59fa4b-48ac-4875-a96a-5050cec6dbe3"), new Guid("3fd4499f-63de-4aaf-b326-b67cc151e85f"));
            typeMap.Register(typeof(UnityEngine.Light), typeof(UnityEngine.Battlehub.SL2.PersistentLight<>), new Guid("668b4fb9-f4bd-44b3-87b1-8d3e9c0cbb7f"), new Guid("309683e0-b63e-4c7d-a6a4-8e179be02c88"));
            typeMap.Register(typeof(UnityEngine.Animator), typeof(UnityEngine.Battlehub.SL2.PersistentAnimator<>), new Guid("4655c80e-5d0e-434f-82b1-df9da28780d5"), new Guid("86c7cff3-3220-4c24-88b1-58fc87fb33a9"));
            typeMap.Register(typeof(UnityEngine.AudioListener), typeof(UnityEngine.Battlehub.SL2.PersistentAudioListener<>), new Guid("ac9094b4-9034-440f-bc0b-83dcad2b6c35"), new Guid("68e05c8b-e3d0-4c4e-b0c6-a7b9dbae04e1"));
            // AudioMixer lives in UnityEngine.Audio, so its persistent type sits in
            // UnityEngine.Audio.Battlehub.SL2. Wherever the source namespace is written out, the
            // persistent namespace is that namespace with Battlehub.SL2 added, and the persistent
            // type name is Persistent followed by the source type name.
            typeMap.Register(typeof(UnityEngine.Audio.AudioMixer), typeof(UnityEngine.Audio.Battlehub.SL2.PersistentAudioMixer<>), new Guid("90163b66-25a8-4896-9ea1-e054cd37a0e4"), new Guid("00ab97fc-ad14-4420-81c5-46c7fd7de4b7"));
            typeMap.Register(typeof(UnityEngine.Audio.AudioMixerGroup), typeof(UnityEngine.Audio.Battlehub.SL2.PersistentAudioMixerGroup<>), new Guid("4448228e-3ffc-4673-bd58-2391de673f4a"), new Guid("4d5abedd-e86c-4664-9312-83d321f73047"));
            typeMap.Register(typeof(UnityEngine.Avatar), typeof(UnityEngine.Battlehub.SL2.PersistentAvatar<>), new Guid("817deba9-6b79-48a3-961e-e0f6a59f7451"), new Guid("ffc644d8-714e-46ab-8098-72aaf29889dd"));
            // Abstract bases from the event system and UI, such as BaseInputModule, BaseMeshEffect
            // and BaseRaycaster, are registered like concrete types. The concrete input modules,
            // PointerInputModule and StandaloneInputModule, come further down.
            typeMap.Register(typeof(UnityEngine.EventSystems.BaseInputModule), typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseInputModule<>), new Guid("7761033e-a1b9-4e63-a928-195082cacab5"), new Guid("5d9e4157-5639-4a68-a33e-b9c516f03e6d"));
            typeMap.Register(typeof(UnityEngine.UI.BaseMeshEffect), typeof(UnityEngine.UI.Battlehub.SL2.PersistentBaseMeshEffect<>), new Guid("85156b56-6613-414c-a8f8-918892b58be8"), new Guid("4fd58569-b53e-41fe-9a66-5d061d024648"));
            typeMap.Register(typeof(UnityEngine.EventSystems.BaseRaycaster), typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseRaycaster<>), new Guid("dd7a1c79-edf0-4871-8399-ce6127894f6a"), new Guid("58e54f17-8ba0-4362-88fd-e3ce594744c1"));
            // Behaviour, Collider and Component are abstract or general bases, and their entries
            // sit in the middle of the list. Concrete subclasses appear both above and below them.
            typeMap.Register(typeof(UnityEngine.Behaviour), typeof(UnityEngine.Battlehub.SL2.PersistentBehaviour<>), new Guid("1afdd06b-9687-43f7-b118-15e7f5032ed9"), new Guid("6c6c639f-9914-42e6-91d8-1d22847590af"));
            typeMap.Register(typeof(UnityEngine.Collider), typeof(UnityEngine.Battlehub.SL2.PersistentCollider<>), new Guid("2ef12768-4d72-4405-8674-289fa3c8dbc6"), new Guid("f2b2c22d-f1a9-488f-b628-d94e0878aa2b"));
            typeMap.Register(typeof(UnityEngine.Component), typeof(UnityEngine.Battlehub.SL2.PersistentComponent<>), new Guid("d19c5e1f-80d6-4294-9be4-713150ba5152"), new Guid("f7be1b4c-1306-4074-8076-f8bef011ab72"));
            // EventSystem and the UI graphics types that follow come from the UI package, so the
            // namespaces UnityEngine.EventSystems and UnityEngine.UI, and their Battlehub.SL2
            // counterparts, must resolve for this file to compile.
            typeMap.Register(typeof(UnityEngine.EventSystems.EventSystem), typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentEventSystem<>), new Guid("d907f8ab-2566-438f-a127-d7b81192bb72"), new Guid("98ac26d1-7b0d-4372-b4dc-06d00f7f0ccc"));
            typeMap.Register(typeof(UnityEngine.Flare), typeof(UnityEngine.Battlehub.SL2.PersistentFlare<>), new Guid("c0274c2d-266b-408a-915b-1f427c9c180b"), new Guid("b2dfc5ab-7bde-41a1-b3a4-4d57de5f7390"));
            typeMap.Register(typeof(UnityEngine.Font), typeof(UnityEngine.Battlehub.SL2.PersistentFont<>), new Guid("3445c364-382e-4fe3-ad8c-61d0b561b0f0"), new Guid("25419015-1d5c-4d90-9d60-512315c856f1"));
            // Graphic, the base of Image, is listed just before GraphicRaycaster and Image.
            // MaskableGraphic, which sits between them in the class hierarchy, is registered much
            // later, so the list order tells nothing about the hierarchy.
            typeMap.Register(typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Battlehub.SL2.PersistentGraphic<>), new Guid("e96d3cd4-b7ec-4af0-8aa3-8256d58e04fe"), new Guid("3da01a39-b9e5-4154-96bd-645f8df4a9be"));
            typeMap.Register(typeof(UnityEngine.UI.GraphicRaycaster), typeof(UnityEngine.UI.Battlehub.SL2.PersistentGraphicRaycaster<>), new Guid("da8c04cb-9ffa-4dee-9d47-8fcc9e9a5323"), new Guid("9724e519-fa5c-4016-a36c-02a5c90915b6"));
            typeMap.Register(typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Battlehub.SL2.PersistentImage<>), new Guid("e7a595b8-c450-4547-b89d-1759d8b77470"), new Guid("44dc5dc9-9975-45b7-a737-77ca54881c8b"));
            typeMap.Register(typeof(UnityEngine.LineRenderer), typeof(UnityEngine.Battlehub.SL2.PersistentLineRenderer<>), new Guid("9ea60beb-e9b8-4a6e-837d-c9d844a60397"), new Guid("191c93f9-7062-429e-8b4c-d8452ba9e512"));
            // MonoBehaviour has its own entry. Script types that derive from it, such as the
            // global MOD_MonoBehaviour and the game data types near the end, are each registered
            // on their own lines.
            typeMap.Register(typeof(UnityEngine.MonoBehaviour), typeof(UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<>), new Guid("8cf9be54-9c07-4a52-bc55-92a4f8bb1743"), new Guid("66a67c35-7782-4112-ae0e-0b50bb7ac23d"));
            // Outline derives from Shadow, which in turn derives from BaseMeshEffect. All three
            // are registered on separate lines, in that scattered order.
            typeMap.Register(typeof(UnityEngine.UI.Outline), typeof(UnityEngine.UI.Battlehub.SL2.PersistentOutline<>), new Guid("e3b92808-3b38-4c94-8b35-df713fb042c4"), new Guid("d469b37e-0640-471f-a829-34d235ff58cc"));
            // ParticleSystem and ParticleSystemRenderer are registered here. Each of the module
            // structs reached through a ParticleSystem gets its own nested-type entry further
            // down, and ParticleSystemForceField comes later still.
            typeMap.Register(typeof(UnityEngine.ParticleSystem), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystem<>), new Guid("477c0700-278c-4959-878f-e3444b296f55"), new Guid("216d059f-ab01-4bb1-9466-8d498f117a4c"));
            typeMap.Register(typeof(UnityEngine.ParticleSystemRenderer), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemRenderer<>), new Guid("b32b25c6-c309-4c12-8f7c-d8d853990782"), new Guid("f173dfa2-e9f3-4478-9b77-b40bf98c6d80"));
            typeMap.Register(typeof(UnityEngine.PhysicMaterial), typeof(UnityEngine.Battlehub.SL2.PersistentPhysicMaterial<>), new Guid("202d27b2-8dec-4034-9797-c0c1716f536f"), new Guid("a0c9f6c5-4fb9-4a3b-bf4c-d59323ef3569"));
            typeMap.Register(typeof(UnityEngine.EventSystems.PointerInputModule), typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentPointerInputModule<>), new Guid("38b2697a-4cad-44f1-aa97-4ebbdaaa67d8"), new Guid("1fe517a7-2e53-411c-a2e3-5361e0ee9839"));
            // RectTransform derives from Transform, which appears later in the list, so a type and
            // its base can be many lines apart.
            typeMap.Register(typeof(UnityEngine.RectTransform), typeof(UnityEngine.Battlehub.SL2.PersistentRectTransform<>), new Guid("bc0fd2d7-9b7d-472a-9c51-ef63ef4ac0af"), new Guid("67d382e8-2e97-406a-bcf4-1256d7477770"));
            typeMap.Register(typeof(UnityEngine.RenderTexture), typeof(UnityEngine.Battlehub.SL2.PersistentRenderTexture<>), new Guid("25ef3afd-4031-4189-8e64-1e84e2d59caa"), new Guid("e4100056-e4fc-4f2b-9e06-7b96bebcad6e"));
            // RuntimeAnimatorController sits beside the other asset types. Animator and Avatar
            // were registered earlier in the list.
            typeMap.Register(typeof(UnityEngine.RuntimeAnimatorController), typeof(UnityEngine.Battlehub.SL2.PersistentRuntimeAnimatorController<>), new Guid("6479995a-1161-4759-95d4-06b96938ed62"), new Guid("91584910-8d1e-4b43-a63d-490f382369e9"));
            typeMap.Register(typeof(UnityEngine.UI.Shadow), typeof(UnityEngine.UI.Battlehub.SL2.PersistentShadow<>), new Guid("62bf27fc-e0f3-462c-953b-04b8f3b15cb7"), new Guid("cdbe4e02-b1a0-4eb7-947c-30cf0a7918b7"));
            // Terrain, TerrainData and TerrainCollider are spread across the table, and
            // TerrainLayer, DetailPrototype, TreeInstance and TreePrototype come later. Each of
            // them is a separate Register call.
            typeMap.Register(typeof(UnityEngine.Terrain), typeof(UnityEngine.Battlehub.SL2.PersistentTerrain<>), new Guid("ec433d15-bad3-4085-b4e3-7057a6a4cf1a"), new Guid("9f3c54de-52f8-496b-9257-b183c754f56b"));
            typeMap.Register(typeof(UnityEngine.TerrainData), typeof(UnityEngine.Battlehub.SL2.PersistentTerrainData<>), new Guid("548bd390-1220-4cb3-a7b2-09561b076c95"), new Guid("aab4876c-6cef-47ec-95f9-2d8415b3226a"));
            typeMap.Register(typeof(UnityEngine.Skybox), typeof(UnityEngine.Battlehub.SL2.PersistentSkybox<>), new Guid("55d196ce-e96d-4307-bd92-5cf4a66271a5"), new Guid("0e21bf45-4e5d-45b6-8520-d33e3e1937f7"));
            typeMap.Register(typeof(UnityEngine.SpriteRenderer), typeof(UnityEngine.Battlehub.SL2.PersistentSpriteRenderer<>), new Guid("06f71c1a-7e2f-4c50-b102-b0c0b1e5b23f"), new Guid("f460f6b5-f925-4ace-8fc1-7e5168cedc74"));
            typeMap.Register(typeof(UnityEngine.EventSystems.StandaloneInputModule), typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentStandaloneInputModule<>), new Guid("eaeae6ab-a3f5-4597-b901-c066f7a8096c"), new Guid("7d7f19e8-8c3a-4c7b-9cd7-731599124d2b"));
            typeMap.Register(typeof(UnityEngine.TerrainCollider), typeof(UnityEngine.Battlehub.SL2.PersistentTerrainCollider<>), new Guid("12609453-e682-45c0-b777-936373e87efb"), new Guid("82d15d9e-8840-4f26-a443-f34cfa038d88"));
            // Texture is the base of Texture2D, Texture3D and RenderTexture, and each of them has
            // its own entry next to or near this one.
            typeMap.Register(typeof(UnityEngine.Texture), typeof(UnityEngine.Battlehub.SL2.PersistentTexture<>), new Guid("dc6892fd-0a34-496e-8f4f-dc10554a2b21"), new Guid("a575e93e-35c6-437b-bb02-0b6f090a655d"));
            typeMap.Register(typeof(UnityEngine.Texture2D), typeof(UnityEngine.Battlehub.SL2.PersistentTexture2D<>), new Guid("f8262723-d973-479f-aa3a-0e5cfc9e3b4b"), new Guid("be6610d9-a548-446a-a1ba-2bf9dd4a35ed"));
            typeMap.Register(typeof(UnityEngine.Texture3D), typeof(UnityEngine.Battlehub.SL2.PersistentTexture3D<>), new Guid("e9e82d47-4ed1-4ca6-ae05-86350ba61acd"), new Guid("b49f403a-109e-4e9f-accb-af4636ceb580"));
            typeMap.Register(typeof(UnityEngine.Transform), typeof(UnityEngine.Battlehub.SL2.PersistentTransform<>), new Guid("b542d079-2da8-4468-80b4-ba4c6adaa225"), new Guid("3b5d0310-44df-44a1-8689-245048c8151a"));
            // global:: is needed here. Inside namespace Battlehub.RTSL, a leading Battlehub would
            // bind to the nested namespace Battlehub.RTSL.Battlehub, whose existence the
            // RuntimePrefab entry's persistent type shows. Starting from the root makes the name
            // reach Battlehub.RTCommon.
            typeMap.Register(typeof(global::Battlehub.RTCommon.ExposeToEditor), typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<>), new Guid("34740418-83eb-4b3a-931a-07bee88d81db"), new Guid("0b046b2c-5763-4525-bac0-cc07da016cdd"));
            // The RTEditor types are written the same way, with global:: and the fully qualified
            // namespace. Their persistent types live in Battlehub.RTEditor.Battlehub.SL2.
            typeMap.Register(typeof(global::Battlehub.RTEditor.GameViewCamera), typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<>), new Guid("a41d1988-a352-44ae-9366-224dcca9f244"), new Guid("13805502-fc54-4a1d-b59a-b89d5b346ecf"));
            typeMap.Register(typeof(UnityEngine.ParticleSystemForceField), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemForceField<>), new Guid("5da528cb-0e04-495e-b3b1-dfe0a82acee8"), new Guid("2542e863-ce9f-49ed-a4db-b3352137c23e"));
            typeMap.Register(typeof(UnityEngine.TerrainLayer), typeof(UnityEngine.Battlehub.SL2.PersistentTerrainLayer<>), new Guid("e40baa85-73a3-40f0-a242-b1d7567c6d17"), new Guid("562b9517-930e-43ca-9b1a-ea28188ced4a"));
            // RuntimePrefab, RuntimeScene and RTSLInclude are not qualified. They are found by
            // ordinary lookup from namespace Battlehub.RTSL or through the using directives, while
            // their persistent types are written with global:: for the reason given on the
            // ExposeToEditor entry.
            typeMap.Register(typeof(RuntimePrefab), typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<>), new Guid("430451d7-d09d-45e0-8fac-3d061e10f654"), new Guid("6c20bf67-8156-4e43-99f9-025d03e7d0a5"));
            typeMap.Register(typeof(RuntimeScene), typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<>), new Guid("7d355140-dcf2-431e-a143-50d4354d9bf3"), new Guid("1e5a33ea-0f86-40fd-9ce4-296811265fd0"));
            // RuntimeAnimation and RuntimeAnimationClip come from Battlehub.RTEditor.
            // RuntimeAnimationProperty, from the same namespace, is registered much further down
            // among the plain data types.
            typeMap.Register(typeof(global::Battlehub.RTEditor.RuntimeAnimation), typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<>), new Guid("e5a95e78-bde7-459e-a371-499d1173772b"), new Guid("5a6a7e55-71f7-43e2-bcd6-b63d99c9cda6"));
            typeMap.Register(typeof(global::Battlehub.RTEditor.RuntimeAnimationClip), typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<>), new Guid("087e25c9-7bcb-4a0e-a5df-990695497325"), new Guid("febd18f2-17d0-4943-b948-5dd2504a8e76"));
            typeMap.Register(typeof(UnityEngine.Canvas), typeof(UnityEngine.Battlehub.SL2.PersistentCanvas<>), new Guid("684c03d6-712e-4295-b11a-875eaa9a1482"), new Guid("f1d42e17-f096-4ded-aad4-f9eb7b195332"));
            typeMap.Register(typeof(UnityEngine.Sprite), typeof(UnityEngine.Battlehub.SL2.PersistentSprite<>), new Guid("d599dcc6-417a-4dc6-adab-d2d4f30fe258"), new Guid("9136e7d9-9326-4d80-b77c-dfb8c178d16b"));
            // LayoutGroup and HorizontalOrVerticalLayoutGroup, the bases of the grid, horizontal
            // and vertical groups, are all registered among these lines. Each of these types, base
            // or derived, has its own entry.
            typeMap.Register(typeof(UnityEngine.UI.GridLayoutGroup), typeof(UnityEngine.UI.Battlehub.SL2.PersistentGridLayoutGroup<>), new Guid("e0ecc31f-47ed-40ea-aee7-a71591b37b5c"), new Guid("678edb6a-bd82-4bbd-b8d1-e9852ba68639"));
            typeMap.Register(typeof(UnityEngine.UI.HorizontalLayoutGroup), typeof(UnityEngine.UI.Battlehub.SL2.PersistentHorizontalLayoutGroup<>), new Guid("38ec3c92-18b7-4af1-b4da-5b20ee15cd16"), new Guid("3a05dcae-ea11-4988-9b97-7beb6d9145d9"));
            typeMap.Register(typeof(UnityEngine.UI.HorizontalOrVerticalLayoutGroup), typeof(UnityEngine.UI.Battlehub.SL2.PersistentHorizontalOrVerticalLayoutGroup<>), new Guid("7fe5b1c5-eaf0-4d5d-b5a9-bc83dbf170d7"), new Guid("da23fbf6-9c6b-4c8d-8d82-7cf6d4d5f559"));
            typeMap.Register(typeof(UnityEngine.UI.LayoutElement), typeof(UnityEngine.UI.Battlehub.SL2.PersistentLayoutElement<>), new Guid("00dcc878-3ba6-4654-b118-786cef6409b8"), new Guid("5d4c0fbd-8760-4540-b3e9-45c3c7fcfbdf"));
            typeMap.Register(typeof(UnityEngine.UI.LayoutGroup), typeof(UnityEngine.UI.Battlehub.SL2.PersistentLayoutGroup<>), new Guid("f92f6af7-eccf-44d2-bb1b-727d6adf8e10"), new Guid("d791b173-654e-4ff5-8383-51bb568a9cc9"));
            typeMap.Register(typeof(UnityEngine.UI.Text), typeof(UnityEngine.UI.Battlehub.SL2.PersistentText<>), new Guid("efc478d0-0aff-4cd2-9f34-fbb87a7e9f08"), new Guid("05070c51-2414-42f9-89dd-55e6c227c106"));
            typeMap.Register(typeof(UnityEngine.UI.VerticalLayoutGroup), typeof(UnityEngine.UI.Battlehub.SL2.PersistentVerticalLayoutGroup<>), new Guid("54a674b2-2ee0-4d15-8366-17a782704256"), new Guid("a3c9b41b-f164-4f16-9d93-26f1c0057d1e"));
            // ToggleGroup and Toggle are registered here. The event type nested in Toggle is
            // registered separately, under a flattened persistent name.
            typeMap.Register(typeof(UnityEngine.UI.ToggleGroup), typeof(UnityEngine.UI.Battlehub.SL2.PersistentToggleGroup<>), new Guid("12e27022-cb62-4f79-8c7f-311533a4820e"), new Guid("c5adab45-ea71-4536-88d8-6d8d31e4bd7e"));
            typeMap.Register(typeof(UnityEngine.UI.Toggle), typeof(UnityEngine.UI.Battlehub.SL2.PersistentToggle<>), new Guid("21f42697-d67f-4e1d-befa-04e3cad9158c"), new Guid("46747484-6803-4ea3-8b56-861f72b297ed"));
            typeMap.Register(typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphic<>), new Guid("ef1dc182-20b3-48eb-92b9-5af9014ed645"), new Guid("97533edb-ae02-4235-8c7c-eb57386ba1c2"));
            // The TMPro entries need the TextMesh Pro assembly to be referenced for this file to
            // compile. Their persistent types live in TMPro.Battlehub.SL2, following the same
            // namespace pattern.
            typeMap.Register(typeof(TMPro.TextMeshProUGUI), typeof(TMPro.Battlehub.SL2.PersistentTextMeshProUGUI<>), new Guid("1b180e1d-6f50-44c5-af7f-850151acdc97"), new Guid("5abe1c89-15e9-48f0-a576-d1acebc7189e"));
            typeMap.Register(typeof(TMPro.TMP_Asset), typeof(TMPro.Battlehub.SL2.PersistentTMP_Asset<>), new Guid("c97968e9-0466-4630-b4ba-abf4fa3ab33a"), new Guid("6263206f-4801-402f-ba8e-1da3868a445f"));
            typeMap.Register(typeof(TMPro.TMP_ColorGradient), typeof(TMPro.Battlehub.SL2.PersistentTMP_ColorGradient<>), new Guid("d808d869-0c3f-4f34-bd79-703132c42cc2"), new Guid("c2e3f5a9-21b5-4917-b964-cdf8aa92501b"));
            typeMap.Register(typeof(TMPro.TMP_FontAsset), typeof(TMPro.Battlehub.SL2.PersistentTMP_FontAsset<>), new Guid("b8cdbf32-fb07-45d2-9b9e-1406602e8918"), new Guid("4a599328-0dbe-48e6-9bc9-32c7e59e1e91"));
            typeMap.Register(typeof(TMPro.TMP_SpriteAsset), typeof(TMPro.Battlehub.SL2.PersistentTMP_SpriteAsset<>), new Guid("e2acf19f-679b-4ef2-bd3b-a3b641cc9c46"), new Guid("55cb712f-f1d6-4000-8af4-4a4f90deb861"));
            typeMap.Register(typeof(TMPro.TMP_StyleSheet), typeof(TMPro.Battlehub.SL2.PersistentTMP_StyleSheet<>), new Guid("29fcc202-5b25-4bc9-859d-8c2df6125e70"), new Guid("c8ab967f-535d-4a57-a87c-bd35cc9dd0d7"));
            // TMP_Text is the base of TextMeshProUGUI, which was registered above it. The two
            // TMPro structs, FontAssetCreationSettings and VertexGradient, are registered further
            // down.
            typeMap.Register(typeof(TMPro.TMP_Text), typeof(TMPro.Battlehub.SL2.PersistentTMP_Text<>), new Guid("b73b6d60-94cb-4229-9c7a-469c0ae06d49"), new Guid("fd62b150-70fa-403f-846e-2fd00a969b0b"));
            typeMap.Register(typeof(RTSLInclude), typeof(global::Battlehub.RTSL.Battlehub.SL2.PersistentRTSLInclude<>), new Guid("581aeeab-a757-4702-9d36-c880f49f8fbe"), new Guid("ddefb47a-49cf-4446-b360-21b47e5ddcf0"));
            // Dropdown, Mask, Scrollbar, ScrollRect and Selectable are registered here together
            // with their base UIBehaviour. The events and option data nested in Dropdown,
            // Scrollbar and ScrollRect are registered later.
            typeMap.Register(typeof(UnityEngine.UI.Dropdown), typeof(UnityEngine.UI.Battlehub.SL2.PersistentDropdown<>), new Guid("4cc0289a-ca1c-4b11-aff4-c3e2e84c8b73"), new Guid("c4e83055-403a-4fdb-a1fc-283b67a7e3de"));
            typeMap.Register(typeof(UnityEngine.UI.Mask), typeof(UnityEngine.UI.Battlehub.SL2.PersistentMask<>), new Guid("95057c41-e24d-4d25-a2cf-b2ba7c699442"), new Guid("26901687-334f-48f1-a4a7-995f64600133"));
            typeMap.Register(typeof(UnityEngine.UI.Scrollbar), typeof(UnityEngine.UI.Battlehub.SL2.PersistentScrollbar<>), new Guid("c46e7c99-877c-4d45-bacb-128faef17267"), new Guid("86cc90ec-acc5-4050-b4fd-570b1c6142b9"));
            typeMap.Register(typeof(UnityEngine.UI.ScrollRect), typeof(UnityEngine.UI.Battlehub.SL2.PersistentScrollRect<>), new Guid("eb8282e1-6ef3-47b4-b976-f19a55bf9c21"), new Guid("d8001f56-f724-4e86-a4c7-3cd978fe5f40"));
            typeMap.Register(typeof(UnityEngine.EventSystems.UIBehaviour), typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<>), new Guid("1378c709-5096-4933-b14d-86adb207e071"), new Guid("e67a22a6-071d-494c-9026-46e3ec5328c9"));
            typeMap.Register(typeof(UnityEngine.UI.Selectable), typeof(UnityEngine.UI.Battlehub.SL2.PersistentSelectable<>), new Guid("457aed80-d61b-4d55-ba3a-be8c59029c99"), new Guid("34f2fc8d-15d7-4423-8856-cd88ca45ad65"));
            // The RTBuilder, ProBuilderIntegration and RTTerrain types use the same global:: form
            // as the ExposeToEditor entry. PBFace and PBAutoUnwrapSettings from
            // ProBuilderIntegration are registered near the end of the list.
            typeMap.Register(typeof(global::Battlehub.RTBuilder.MaterialPalette), typeof(global::Battlehub.RTBuilder.Battlehub.SL2.PersistentMaterialPalette<>), new Guid("18564e14-eead-4a0f-9773-33aae7b7583b"), new Guid("b09b22a8-d7cc-4184-9bc0-fe605731fefb"));
            // MOD_MonoBehaviour is in the global namespace, so its persistent type lives directly
            // in Battlehub.SL2. global:: here keeps a same-named type declared inside Battlehub or
            // Battlehub.RTSL from capturing the name.
            typeMap.Register(typeof(global::MOD_MonoBehaviour), typeof(global::Battlehub.SL2.PersistentMOD_MonoBehaviour<>), new Guid("e1634f69-eb02-4f90-aea6-5e3d2d0b3b49"), new Guid("718e2e73-8d8a-4a9b-b1b2-f7456ddf66ee"));
            typeMap.Register(typeof(global::Battlehub.ProBuilderIntegration.PBMesh), typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBMesh<>), new Guid("72a7b756-6651-4a48-ad31-91e180873d46"), new Guid("f32ec8a9-92fb-429e-8c2e-5aef6336be5a"));
            typeMap.Register(typeof(global::Battlehub.ProBuilderIntegration.PBPolyShape), typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBPolyShape<>), new Guid("6ffca28a-9868-4043-8efe-b9b4635cac1d"), new Guid("063a4816-7c89-4018-a21f-e993df2d911b"));
            typeMap.Register(typeof(global::Battlehub.RTTerrain.TerrainBrushSource), typeof(global::Battlehub.RTTerrain.Battlehub.SL2.PersistentTerrainBrushSource<>), new Guid("45ec761a-d38b-482b-87cb-248c268baba4"), new Guid("62586cd1-a925-48cc-8653-960fc8453900"));
            typeMap.Register(typeof(global::Battlehub.RTTerrain.TerrainToolState), typeof(global::Battlehub.RTTerrain.Battlehub.SL2.PersistentTerrainToolState<>), new Guid("76c9ec0f-7072-43d2-a0c8-452bfb32dfaa"), new Guid("611f9581-5070-46fd-8832-9aa4d1c886a6"));
            // Volume, VolumeComponent and VolumeProfile are in UnityEngine.Rendering, and that
            // namespace must resolve for this file to compile, along with the rest of the table.
            typeMap.Register(typeof(UnityEngine.Rendering.Volume), typeof(UnityEngine.Rendering.Battlehub.SL2.PersistentVolume<>), new Guid("c75a72bd-07b6-41cf-80da-3b3b86510b3e"), new Guid("a072acd7-dc39-441d-87cb-a1f5514e103e"));
            typeMap.Register(typeof(UnityEngine.Rendering.VolumeComponent), typeof(UnityEngine.Rendering.Battlehub.SL2.PersistentVolumeComponent<>), new Guid("270e0c5c-fe03-4941-a5d5-6f97068b7669"), new Guid("e6f2b566-e9c9-456a-847d-7bce50dc4c6f"));
            typeMap.Register(typeof(UnityEngine.Rendering.VolumeProfile), typeof(UnityEngine.Rendering.Battlehub.SL2.PersistentVolumeProfile<>), new Guid("660dfa26-e508-484d-aebd-2b4fc249df69"), new Guid("daac4769-57c0-46b2-af41-1dd130617330"));
            // RTE_AutoLoad and RTERoleModelConfig are global-namespace types, written with
            // global:: and mapped into Battlehub.SL2 in the same way as MOD_MonoBehaviour.
            typeMap.Register(typeof(global::RTE_AutoLoad), typeof(global::Battlehub.SL2.PersistentRTE_AutoLoad<>), new Guid("a296f45b-6916-47ac-81ce-db36c769b881"), new Guid("682dce28-3103-49b3-b700-24f48e58eee3"));
            typeMap.Register(typeof(global::RTERoleModelConfig), typeof(global::Battlehub.SL2.PersistentRTERoleModelConfig<>), new Guid("321933ae-171a-4c58-a9ca-4b37ab808705"), new Guid("989eb2bd-d261-4965-b141-32da9dd1fde2"));
            // From here on, many entries are not UnityEngine.Object types. They are value types,
            // such as FontAssetCreationSettings, VertexGradient, ColorBlock, the vectors, colours
            // and Quaternion, or plain classes such as AnimationCurve and Gradient. All of them
            // use the same Register call shape.
            typeMap.Register(typeof(TMPro.FontAssetCreationSettings), typeof(TMPro.Battlehub.SL2.PersistentFontAssetCreationSettings<>), new Guid("ffbe1ec5-088a-42bc-a6f9-0bc10d5f44f5"), new Guid("bb4868b2-05a8-40df-ac41-606bc1213277"));
            typeMap.Register(typeof(TMPro.VertexGradient), typeof(TMPro.Battlehub.SL2.PersistentVertexGradient<>), new Guid("339cf9e5-5f99-4cfa-9c60-ee4b535aed83"), new Guid("851096d1-d056-4afa-b9fa-34b350b9396c"));
            typeMap.Register(typeof(UnityEngine.UI.ColorBlock), typeof(UnityEngine.UI.Battlehub.SL2.PersistentColorBlock<>), new Guid("c3e9de24-7fab-4bae-81f6-91579e103d0e"), new Guid("95ecacbe-8dd4-4018-bcab-8388e3837ab4"));
            // A nested source type gets a flattened persistent name, with the outer type name,
            // then Nested, then the inner type name, so Toggle.ToggleEvent maps to
            // PersistentToggleNestedToggleEvent. The MaskableGraphic, ParticleSystem, Dropdown,
            // Scrollbar and ScrollRect nested types below follow this rule.
            typeMap.Register(typeof(UnityEngine.UI.Toggle.ToggleEvent), typeof(UnityEngine.UI.Battlehub.SL2.PersistentToggleNestedToggleEvent<>), new Guid("07929581-5613-4381-a28d-d25f52e8fb58"), new Guid("8428e6e4-a52d-4144-aa14-b9f3259a9902"));
            // Vector2, Vector3, Vector4, Color, Color32 and Matrix4x4 are structs. typeof gives
            // their non-nullable types, so the map receives Vector3 itself, not Vector3?.
            typeMap.Register(typeof(UnityEngine.Vector2), typeof(UnityEngine.Battlehub.SL2.PersistentVector2<>), new Guid("1dc7a4b8-c9d9-459e-8391-2f64877c791f"), new Guid("5ba3ff6b-8b6a-4184-8949-663c95d9c896"));
            typeMap.Register(typeof(UnityEngine.Vector3), typeof(UnityEngine.Battlehub.SL2.PersistentVector3<>), new Guid("28d91efe-0de0-478d-9e7b-c76f1ba91807"), new Guid("d1b8fcf4-3b8a-48f1-836f-86666243ece8"));
            typeMap.Register(typeof(UnityEngine.Vector4), typeof(UnityEngine.Battlehub.SL2.PersistentVector4<>), new Guid("210fd541-e678-45dc-bb96-69333099ddf4"), new Guid("dce295a4-7b33-408c-b87e-6b85a3358dbf"));
            typeMap.Register(typeof(UnityEngine.Color), typeof(UnityEngine.Battlehub.SL2.PersistentColor<>), new Guid("c5aaef8c-fce2-4ce9-8474-7094e24e7ea6"), new Guid("baea5d8e-ae9a-4eb7-bbf4-e6e80e0c85d3"));
            typeMap.Register(typeof(UnityEngine.Color32), typeof(UnityEngine.Battlehub.SL2.PersistentColor32<>), new Guid("b257c1ff-f83e-4cc0-85cd-4316eb4e3008"), new Guid("f1dfef77-36da-41a3-877f-eb3dd3aa60d5"));
            typeMap.Register(typeof(UnityEngine.Matrix4x4), typeof(UnityEngine.Battlehub.SL2.PersistentMatrix4x4<>), new Guid("4b095697-2aac-48dd-9846-1749aaf8bd01"), new Guid("57141cea-ea73-435b-aa1f-f0f1085de05f"));
            // AnimationCurve is a class, while its Keyframe elements, registered further down, are
            // structs. Each of them gets its own entry.
            typeMap.Register(typeof(UnityEngine.AnimationCurve), typeof(UnityEngine.Battlehub.SL2.PersistentAnimationCurve<>), new Guid("44671eca-25b8-4d25-9f1e-0637be0f5f23"), new Guid("897d6eac-9b98-49d7-b005-2453adc1cea2"));
            typeMap.Register(typeof(UnityEngine.UI.AnimationTriggers), typeof(UnityEngine.UI.Battlehub.SL2.PersistentAnimationTriggers<>), new Guid("2b21374b-24e8-47b4-af72-6d82eedf67d2"), new Guid("ec1af75d-bd7a-4a4e-a3ab-c010a950672b"));
            typeMap.Register(typeof(UnityEngine.BoneWeight), typeof(UnityEngine.Battlehub.SL2.PersistentBoneWeight<>), new Guid("8232a75b-c3a4-43ef-90b2-4ea1160408cd"), new Guid("e51e91b4-1517-49ab-bcb4-794768876a17"));
            typeMap.Register(typeof(UnityEngine.Bounds), typeof(UnityEngine.Battlehub.SL2.PersistentBounds<>), new Guid("f2024152-94da-41ba-880c-b6647a791747"), new Guid("b673bce1-29c6-4e1f-b344-08e56f368319"));
            typeMap.Register(typeof(UnityEngine.DetailPrototype), typeof(UnityEngine.Battlehub.SL2.PersistentDetailPrototype<>), new Guid("e040b6b6-ed33-4713-907a-31ed7338f831"), new Guid("89dcf086-9d4c-446d-b757-b65f73efa81e"));
            typeMap.Register(typeof(UnityEngine.Gradient), typeof(UnityEngine.Battlehub.SL2.PersistentGradient<>), new Guid("2773e43a-16d9-406b-be66-d2715bfe32fd"), new Guid("8ad59fd0-4c65-47c6-88a4-fe5b1f760da9"));
            typeMap.Register(typeof(UnityEngine.GradientAlphaKey), typeof(UnityEngine.Battlehub.SL2.PersistentGradientAlphaKey<>), new Guid("c50976b4-a684-4481-a3d9-67c023038853"), new Guid("4e3b2cdf-0d49-410a-8f92-f8999d6f40da"));
            typeMap.Register(typeof(UnityEngine.GradientColorKey), typeof(UnityEngine.Battlehub.SL2.PersistentGradientColorKey<>), new Guid("0fa6df96-79d1-4466-a87f-8b522baa9bbc"), new Guid("98258e97-38ba-4d35-8e25-48e0c77b400d"));
            typeMap.Register(typeof(UnityEngine.Keyframe), typeof(UnityEngine.Battlehub.SL2.PersistentKeyframe<>), new Guid("13b0b4cd-1b45-4f40-a972-5f93614d51e9"), new Guid("112fc388-bdad-46c7-8b7f-4de27008fdc2"));
            // LayerMask and LightBakingOutput are structs as well. They are registered beside the
            // classes around them, with the same call shape.
            typeMap.Register(typeof(UnityEngine.LayerMask), typeof(UnityEngine.Battlehub.SL2.PersistentLayerMask<>), new Guid("38424748-b612-4619-81ea-4ee67b1aa2da"), new Guid("cb4d3cdd-b710-4071-919e-8b2f3f7e40d4"));
            typeMap.Register(typeof(UnityEngine.LightBakingOutput), typeof(UnityEngine.Battlehub.SL2.PersistentLightBakingOutput<>), new Guid("9944cc93-bf5f-4b5f-9ef5-52d252cb1e76"), new Guid("80666021-0475-4694-97a2-c6cccea90ef7"));
            // CullStateChangedEvent is nested in MaskableGraphic, so its persistent name is
            // flattened by the Outer plus Nested plus Inner rule.
            typeMap.Register(typeof(UnityEngine.UI.MaskableGraphic.CullStateChangedEvent), typeof(UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphicNestedCullStateChangedEvent<>), new Guid("638e1900-a960-4ba7-8c33-bfdaa151f5a1"), new Guid("5453a5aa-f1a1-4221-89fd-9c5da8d2ad82"));
            typeMap.Register(typeof(UnityEngine.UI.Navigation), typeof(UnityEngine.UI.Battlehub.SL2.PersistentNavigation<>), new Guid("4b01d97a-9aba-4b4c-b946-c298be4bba0c"), new Guid("470840f8-64be-48b7-9206-e2d265ab2ac8"));
            // The ParticleSystem modules from here down are structs nested in ParticleSystem, and
            // each one maps to a PersistentParticleSystemNested type. Adding a module later means
            // adding its own line here, because ParticleSystem's own entry does not stand in for
            // its nested types.
            typeMap.Register(typeof(UnityEngine.ParticleSystem.CollisionModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedCollisionModule<>), new Guid("618f7cf0-e152-4ae2-b127-3df7cba045f6"), new Guid("933388af-e11a-482e-90cb-d2e034b31183"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.ColorBySpeedModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedColorBySpeedModule<>), new Guid("8262b6a1-09fe-4c6e-95b0-e7189ba6a3ff"), new Guid("3f54d2a5-5edd-42d0-9374-f5dda314d2a0"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.ColorOverLifetimeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedColorOverLifetimeModule<>), new Guid("fe22e6d2-e8ee-4b72-a77b-ff159e21aa92"), new Guid("07b6098a-cecc-49f0-870c-9eaf23a7dce4"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.CustomDataModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedCustomDataModule<>), new Guid("f19269f9-4dfa-4626-bd4a-e54f665d052a"), new Guid("6e1300b5-51bf-450b-b7c1-2a9a87fb3a8f"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.EmissionModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedEmissionModule<>), new Guid("a13efb66-0246-414a-adf9-d2c9f209d5ea"), new Guid("6dc330be-a6c5-436a-bf7d-2503e9974b1a"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.ExternalForcesModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedExternalForcesModule<>), new Guid("a71eb201-a14f-4388-9862-15eb6830bc6f"), new Guid("0f9b1ecd-7f62-4627-9f1f-0af59030eef8"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.ForceOverLifetimeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedForceOverLifetimeModule<>), new Guid("f0ae5041-31dc-4421-b7ab-020456701e9f"), new Guid("2cfc2b43-cb61-44eb-8364-fb7f0fb54669"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.InheritVelocityModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedInheritVelocityModule<>), new Guid("00800e1e-ca98-4c1d-ab55-a4cb97fb154c"), new Guid("5d2d8bb3-5a2f-4f1c-b1be-f7778b9d601c"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.LightsModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedLightsModule<>), new Guid("69a71b20-bf78-4dc2-bbca-3400189cf997"), new Guid("6ae53996-e31c-4bbc-921f-9a24fe918ad2"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<>), new Guid("dbc0cf9c-7ac9-499e-b795-65d5cf662e1d"), new Guid("a83fb9a8-2a20-4bec-bdb0-a026bd1590cc"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.MainModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMainModule<>), new Guid("309f36af-2cd3-47da-aabd-77962ae11bf1"), new Guid("a1337fb5-f9a5-4da3-bbac-7ca520468da1"));
            // MinMaxCurve and MinMaxGradient are the nested value types that many of the modules
            // above hold. They get entries of their own in the same nested naming form.
            typeMap.Register(typeof(UnityEngine.ParticleSystem.MinMaxCurve), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMinMaxCurve<>), new Guid("47c51f69-ab5c-477e-a8d6-299cbdf4c556"), new Guid("4cffb65d-a513-4aa1-9cf6-1e494f649b1e"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.MinMaxGradient), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMinMaxGradient<>), new Guid("dcc26da9-4f71-4c4d-b108-3d980d849ee8"), new Guid("b96f14d4-fabd-4fc3-b865-8a97d6ba7d76"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.NoiseModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedNoiseModule<>), new Guid("cea594b5-3d70-476c-8579-55c83c4cfe7c"), new Guid("06d64bd8-b2e2-49d0-9ca2-e82715c96640"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.RotationBySpeedModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedRotationBySpeedModule<>), new Guid("fadc4987-9308-4358-aa25-604181083a76"), new Guid("2b5d160f-bfcf-423c-829d-ccd46f6999f9"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.RotationOverLifetimeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedRotationOverLifetimeModule<>), new Guid("1e3cb69f-3ab5-4548-9ecb-cfb49e10141f"), new Guid("4c0242e9-1cd3-4ece-9d16-022c6e29b85c"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.ShapeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedShapeModule<>), new Guid("5a29b3c7-641d-4239-9447-5db684e16d7f"), new Guid("83fd196a-96f5-4474-982b-f1bf9ef57e22"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.SizeBySpeedModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSizeBySpeedModule<>), new Guid("e50cfb94-1714-41d2-9cf0-78d468b31a28"), new Guid("a16e96a0-8787-467e-a198-305a4aac7453"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.SizeOverLifetimeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSizeOverLifetimeModule<>), new Guid("bf7444f3-f8fb-4b1c-9194-469c0bad7d7a"), new Guid("1506f894-8b5b-4ca3-853c-458b837f8247"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.SubEmittersModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSubEmittersModule<>), new Guid("46b9cbba-3734-4c65-9eda-fa1a6050656a"), new Guid("ffa34268-efb5-4f36-9f7b-af76dc3a2404"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.TrailModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTrailModule<>), new Guid("ed072cb0-066b-4992-b434-2c14068f62c5"), new Guid("7ee24914-4186-4115-9392-4ea4005d53d4"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.TriggerModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTriggerModule<>), new Guid("7762e4a4-6bde-4633-9a39-cebc9ed6404a"), new Guid("7a90d864-dec8-41ce-993d-992ff1f6ee7b"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.VelocityOverLifetimeModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedVelocityOverLifetimeModule<>), new Guid("a6e91a5d-242d-47fa-bc3e-3de5e9df1c33"), new Guid("107c18ca-fda0-43dd-a024-58d5f95378ae"));
            typeMap.Register(typeof(UnityEngine.ParticleSystem.TextureSheetAnimationModule), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTextureSheetAnimationModule<>), new Guid("3d893a1f-848b-46bc-b9e2-674643023716"), new Guid("7fcc89c7-4ab1-4de0-8405-d088bea8adff"));
            // Quaternion and Rect are structs, and Scene is a struct in
            // UnityEngine.SceneManagement, so its persistent type sits in
            // UnityEngine.SceneManagement.Battlehub.SL2.
            typeMap.Register(typeof(UnityEngine.Quaternion), typeof(UnityEngine.Battlehub.SL2.PersistentQuaternion<>), new Guid("a2c70442-63fd-4b71-a7ff-ce1749c513f3"), new Guid("7e0cfd74-0fa9-4160-bdba-2498f6069b4b"));
            typeMap.Register(typeof(UnityEngine.Rect), typeof(UnityEngine.Battlehub.SL2.PersistentRect<>), new Guid("ecb399a3-9a15-469f-a479-59fad334e046"), new Guid("dec04e2b-8fbd-4ff2-bf40-8a3055417db8"));
            typeMap.Register(typeof(UnityEngine.SceneManagement.Scene), typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<>), new Guid("ffa60660-cd3c-452f-8b3b-45f9e9d8024c"), new Guid("471f41e7-c60a-458a-b0ff-d9ed0728e45d"));
            typeMap.Register(typeof(UnityEngine.UI.SpriteState), typeof(UnityEngine.UI.Battlehub.SL2.PersistentSpriteState<>), new Guid("f8a5f8d3-a41d-486d-a52e-7738174c1f2f"), new Guid("e84e07d0-ff1e-4f07-9a4b-27ee64be418d"));
            typeMap.Register(typeof(UnityEngine.TreeInstance), typeof(UnityEngine.Battlehub.SL2.PersistentTreeInstance<>), new Guid("9e03cad6-a60a-4e02-b1d4-b5db61efbc6f"), new Guid("142be6e2-2b02-477b-a52a-ed45a5c84d64"));
            typeMap.Register(typeof(UnityEngine.TreePrototype), typeof(UnityEngine.Battlehub.SL2.PersistentTreePrototype<>), new Guid("3c292f95-be00-49b6-8d03-3fd462c53fed"), new Guid("2fdfe3d9-5baf-4342-8ea4-809fdacf22bd"));
            // ExposeToEditorUnityEvent needs global:: for the same reason as ExposeToEditor.
            // UnityEvent and UnityEventBase follow as separate entries, with the base listed after
            // the derived type.
            typeMap.Register(typeof(global::Battlehub.RTCommon.ExposeToEditorUnityEvent), typeof(global::Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<>), new Guid("e7635362-17e8-4c6d-88c6-cec4cdbf6701"), new Guid("7ba0181a-6bd2-4d98-be8c-096811e370c5"));
            typeMap.Register(typeof(UnityEngine.Events.UnityEvent), typeof(UnityEngine.Events.Battlehub.SL2.PersistentUnityEvent<>), new Guid("3ed54cee-4405-475c-8954-a5eaed086ad7"), new Guid("9f432f32-23f3-432c-992d-6cc43b8edbad"));
            // Burst is another struct nested in ParticleSystem, which is why its persistent name
            // includes Nested.
            typeMap.Register(typeof(UnityEngine.ParticleSystem.Burst), typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedBurst<>), new Guid("cf77d56b-d1a0-499b-b5e3-67c274ec8cc6"), new Guid("a057bdbe-eef4-43ce-86f9-8a32b7b3191a"));
            typeMap.Register(typeof(global::Battlehub.RTEditor.RuntimeAnimationProperty), typeof(global::Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<>), new Guid("8d4ce787-c3e0-4ba8-aeb0-7da1d472444e"), new Guid("b3a73f85-b788-4b24-8324-9021640e8559"));
            // HumanBone, HumanDescription, HumanLimit and SkeletonBone are structs, and each is
            // registered on its own line.
            typeMap.Register(typeof(UnityEngine.HumanBone), typeof(UnityEngine.Battlehub.SL2.PersistentHumanBone<>), new Guid("4696b5e8-a2b5-4c22-a877-21aca6dc5431"), new Guid("7e67c9c9-1a6e-4b3f-8d7b-cee05df2f082"));
            typeMap.Register(typeof(UnityEngine.HumanDescription), typeof(UnityEngine.Battlehub.SL2.PersistentHumanDescription<>), new Guid("4bb12ee8-47ce-405a-a741-ea3b90885b4b"), new Guid("e99365bd-041a-48a2-8844-8117b17bba2d"));
            typeMap.Register(typeof(UnityEngine.HumanLimit), typeof(UnityEngine.Battlehub.SL2.PersistentHumanLimit<>), new Guid("7b020a77-6a2a-4918-85bf-34c7c18f42c2"), new Guid("19f7a6b2-28bd-4ec2-99cb-728a9117c4af"));
            typeMap.Register(typeof(UnityEngine.SkeletonBone), typeof(UnityEngine.Battlehub.SL2.PersistentSkeletonBone<>), new Guid("725b3922-baad-470a-b3b6-4bf8b0fc0214"), new Guid("d8d749ff-462b-4966-90b2-3adb261c5788"));
            // UnityEventBase is the base of UnityEvent, which was registered a few lines above.
            // Both still need separate entries.
            typeMap.Register(typeof(UnityEngine.Events.UnityEventBase), typeof(UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<>), new Guid("9e9f6774-aeb8-4cc5-b149-597a62077a89"), new Guid("1f0e42fc-2817-49d9-af67-1fd15dd6f9ed"));
            // The nested event and option types of Dropdown, Scrollbar and ScrollRect use the
            // flattened Outer plus Nested plus Inner name.
            typeMap.Register(typeof(UnityEngine.UI.Dropdown.DropdownEvent), typeof(UnityEngine.UI.Battlehub.SL2.PersistentDropdownNestedDropdownEvent<>), new Guid("2c3a0a63-9b68-4f69-b38f-5d4d2a6b481c"), new Guid("b6f9dce0-292f-41f2-aac8-5f8513823fbb"));
            typeMap.Register(typeof(UnityEngine.UI.Dropdown.OptionData), typeof(UnityEngine.UI.Battlehub.SL2.PersistentDropdownNestedOptionData<>), new Guid("8140448d-e3c2-4117-9428-5d5222926951"), new Guid("ffb753bc-7982-4b41-a301-9592426c89eb"));
            typeMap.Register(typeof(UnityEngine.UI.Scrollbar.ScrollEvent), typeof(UnityEngine.UI.Battlehub.SL2.PersistentScrollbarNestedScrollEvent<>), new Guid("7b8ef388-f398-41d5-a1cb-61bf419069e0"), new Guid("4263a2b9-bbd3-4a99-97ba-3c7ea968b1b5"));
            typeMap.Register(typeof(UnityEngine.UI.ScrollRect.ScrollRectEvent), typeof(UnityEngine.UI.Battlehub.SL2.PersistentScrollRectNestedScrollRectEvent<>), new Guid("e33ddfbd-974e-4a69-bf33-2f31c330148e"), new Guid("2ed51e12-c996-4594-a850-19f848031825"));
            // The persistent type for BaseOption lives in GamePlayEvent.Battlehub.SL2, so
            // GamePlayEvent is a namespace here, not an enclosing class.
            typeMap.Register(typeof(GamePlayEvent.BaseOption), typeof(GamePlayEvent.Battlehub.SL2.PersistentBaseOption<>), new Guid("658acdc7-7543-456a-a508-f86869f51c79"), new Guid("4119f05e-5744-4514-85d2-7851002e691c"));
            // The global-namespace game data types from here on all map into Battlehub.SL2, each
            // written with global:: so that a same-named type nested under Battlehub cannot take
            // over the name.
            typeMap.Register(typeof(global::ClueRecord), typeof(global::Battlehub.SL2.PersistentClueRecord<>), new Guid("27923539-dc91-4f33-b1b3-8c33e77dedc2"), new Guid("55f21d5d-7774-4fb5-8773-938fa3251ed7"));
            typeMap.Register(typeof(global::GameHallData), typeof(global::Battlehub.SL2.PersistentGameHallData<>), new Guid("3aade617-eabe-41b1-a4dc-f329547c9f6e"), new Guid("adbcaea6-818e-4700-a6c8-d54dff59bf44"));
            typeMap.Register(typeof(global::HallWorldInstance), typeof(global::Battlehub.SL2.PersistentHallWorldInstance<>), new Guid("0dbd7d54-0ad4-42ef-8395-61c7451740a5"), new Guid("9d344e26-476a-44c2-b32d-faea070f5e1b"));
            typeMap.Register(typeof(global::HangingPointData), typeof(global::Battlehub.SL2.PersistentHangingPointData<>), new Guid("080f0c4a-ce87-4715-b4ea-345b96165fc1"), new Guid("7c3a564f-8dbd-45b2-9bd3-73092dafa41d"));
            typeMap.Register(typeof(global::HeadIconData), typeof(global::Battlehub.SL2.PersistentHeadIconData<>), new Guid("0b6a2c83-bd3c-409e-bbbf-598b692c8dd8"), new Guid("40c71b33-567b-402f-9c58-58eee79bf32a"));
            typeMap.Register(typeof(global::LocalizationKeyData), typeof(global::Battlehub.SL2.PersistentLocalizationKeyData<>), new Guid("d1da8674-02da-49d5-b71d-19b1e1552294"), new Guid("0f5d3412-e41d-4be4-aa45-a91eb5f792bd"));
            typeMap.Register(typeof(global::MapConfig), typeof(global::Battlehub.SL2.PersistentMapConfig<>), new Guid("7961c36e-5f9f-47ca-aa49-440f46c0f3d5"), new Guid("89d6a275-8765-481f-baed-267ef350fea1"));
            typeMap.Register(typeof(global::MOD_Pack_MainHall), typeof(global::Battlehub.SL2.PersistentMOD_Pack_MainHall<>), new Guid("fd50575b-89cc-4737-965a-76431c98df46"), new Guid("01f9e268-ba1a-4a64-891e-ab38d5cc6d8c"));
            typeMap.Register(typeof(global::MODLocalizationData), typeof(global::Battlehub.SL2.PersistentMODLocalizationData<>), new Guid("c289ff9d-35aa-4acb-afc8-0829ffdc773e"), new Guid("8a60ebad-1fc9-40ad-9d4a-8900ab72f19d"));
            // PBAutoUnwrapSettings and PBFace return to the ProBuilderIntegration namespace, using
            // the same global:: form as PBMesh and PBPolyShape above.
            typeMap.Register(typeof(global::Battlehub.ProBuilderIntegration.PBAutoUnwrapSettings), typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBAutoUnwrapSettings<>), new Guid("3dafd06a-06d6-41c1-bdfb-425a7e593e51"), new Guid("7d0931fa-835e-4540-9437-65f7d7aee975"));
            typeMap.Register(typeof(global::Battlehub.ProBuilderIntegration.PBFace), typeof(global::Battlehub.ProBuilderIntegration.Battlehub.SL2.PersistentPBFace<>), new Guid("352c8ecd-a131-47af-b05d-3579388b5dd4"), new Guid("909e71db-af22-4453-b68d-1fd6bc5b547a"));
            // RectOffset is a plain UnityEngine class that is registered like the structs around
            // it.
            typeMap.Register(typeof(UnityEngine.RectOffset), typeof(UnityEngine.Battlehub.SL2.PersistentRectOffset<>), new Guid("a2514125-3d06-4b40-8fbf-60e3841b5c3f"), new Guid("3b29263d-34a7-466b-8f47-495dcc42a88b"));
            typeMap.Register(typeof(global::RoleMoveStateData), typeof(global::Battlehub.SL2.PersistentRoleMoveStateData<>), new Guid("26a1b5a0-ec52-4258-b6a8-60e7317dadd6"), new Guid("05864f31-2492-4df3-9cae-7b0ebbd05638"));
            typeMap.Register(typeof(global::SpriteAnimationData), typeof(global::Battlehub.SL2.PersistentSpriteAnimationData<>), new Guid("6d89b5a8-92fa-4f4f-8f5b-996107ed0a5f"), new Guid("e79d27da-0c70-4d49-b6f5-0d8beca4d9ee"));
            typeMap.Register(typeof(global::TextureResourceReference), typeof(global::Battlehub.SL2.PersistentTextureResourceReference<>), new Guid("c67c37ae-2777-4e8b-8dc4-ececcdfbb7f6"), new Guid("65295168-8c4c-4d29-b04a-bdcf57657b7c"));
            // This is the final entry. To add a type, append a line of the same shape, with the
            // source type, the open generic persistent type and two Guid literals. The persistent
            // type must already exist, or this file will not compile.
            typeMap.Register(typeof(global::RoleModelData), typeof(global::Battlehub.SL2.PersistentRoleModelData<>), new Guid("7b991e42-6565-4413-8b92-a7c95bebcf9c"), new Guid("54010063-3806-4bdd-b2eb-a2b3bb60877e"));
        }
    }
}
