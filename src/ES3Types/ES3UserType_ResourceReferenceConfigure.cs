/*
 * Converts a ResourceReferenceConfigure object to and from ES3 save data, storing each field under
 * its own name. WriteObject emits twenty-nine List<ResourceUnitData> fields and one
 * Dictionary<int, List<ResourceUnitData>> in a fixed order. The two-argument ReadObject walks
 * whatever property names the stream holds, assigns each matching field and skips names it does
 * not know. The one-argument ReadObject builds a new object and hands it to the two-argument
 * overload to fill. The array converter gets its element converter from the static Instance field,
 * so the element converter must be constructed before the array converter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ES3Types
{
    /// <summary>
    /// The attribute's name list matches the thirty key strings in WriteObject and the thirty case
    /// labels in ReadObject, so keep all three in step. A name that is written but missing from the
    /// switch falls to Skip on load. A case with no matching write never receives data.
    /// </summary>
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "BgmResUnitDatas", "SoundResUnitDatas", "VoiceResUnitDatas", "HeadIconResUnitDatas", "CGResUnitDatas", "CloseUpResUnitDatas", "ItemIconResUnitDaras", "MythologicalResUnitDatas", "SkillIconResUnitDatas", "BuffIconResUnitDatas", "MagicIconResUnitDatas", "ModuleCoverResUnitDatas", "RelationSkillIconDatas", "CharaSprUnitDatas", "EffectResUnitDatas", "RoleModelUnitDatas", "SpecUnitDatas", "MeshMapNodeIconResUnitDatas", "TextModSceneDatas", "ExploreSkillDatas", "LogoDatas", "OptionTipDatas", "GameAchievementDatas", "RoleModelAnimDatas", "ShopRoleTextureDatas", "MapBgDatas", "SceneTextureDatas", "ScenePreviewDatas", "ExtraAndEffectDatas", "ResourceMap" })]
    public class ES3UserType_ResourceReferenceConfigure : ES3ObjectType
    {
        // Stays null until the constructor below runs, then holds the converter built most
        // recently. The array converter reads it at its own construction.
        public static ES3Type Instance = null;

        // Each construction overwrites the shared Instance, so a second construction replaces the
        // first in that field.
        public ES3UserType_ResourceReferenceConfigure() : base(typeof(ResourceReferenceConfigure)) { Instance = this; priority = 1; }

        // Each property is written as a key string, a value and the ES3Type used to encode that
        // value. The key string is what ReadObject later matches on, not the C# field name.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException if obj is not a ResourceReferenceConfigure.
            var instance = (ResourceReferenceConfigure)obj;
            
            // Renaming the C# field is harmless, but changing this key string orphans earlier
            // saves. For example, if the key became "BgmDatas", data stored under
            // "BgmResUnitDatas" would reach the default branch on load and be skipped, leaving the
            // field at its constructed value.
            writer.WriteProperty("BgmResUnitDatas", instance.BgmResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            // Every list field here is passed the converter that GetES3Type returns for
            // List<ResourceUnitData>. That converter is looked up again on each write.
            writer.WriteProperty("SoundResUnitDatas", instance.SoundResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("VoiceResUnitDatas", instance.VoiceResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("HeadIconResUnitDatas", instance.HeadIconResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("CGResUnitDatas", instance.CGResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("CloseUpResUnitDatas", instance.CloseUpResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            // The key is spelled "ItemIconResUnitDaras", exactly like the field. The case label in
            // ReadObject uses the same spelling, and the two must stay identical for this field to
            // load.
            writer.WriteProperty("ItemIconResUnitDaras", instance.ItemIconResUnitDaras, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("MythologicalResUnitDatas", instance.MythologicalResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("SkillIconResUnitDatas", instance.SkillIconResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("BuffIconResUnitDatas", instance.BuffIconResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("MagicIconResUnitDatas", instance.MagicIconResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("ModuleCoverResUnitDatas", instance.ModuleCoverResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("RelationSkillIconDatas", instance.RelationSkillIconDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("CharaSprUnitDatas", instance.CharaSprUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("EffectResUnitDatas", instance.EffectResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("RoleModelUnitDatas", instance.RoleModelUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("SpecUnitDatas", instance.SpecUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("MeshMapNodeIconResUnitDatas", instance.MeshMapNodeIconResUnitDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("TextModSceneDatas", instance.TextModSceneDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("ExploreSkillDatas", instance.ExploreSkillDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("LogoDatas", instance.LogoDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("OptionTipDatas", instance.OptionTipDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("GameAchievementDatas", instance.GameAchievementDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("RoleModelAnimDatas", instance.RoleModelAnimDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("ShopRoleTextureDatas", instance.ShopRoleTextureDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("MapBgDatas", instance.MapBgDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("SceneTextureDatas", instance.SceneTextureDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("ScenePreviewDatas", instance.ScenePreviewDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            writer.WriteProperty("ExtraAndEffectDatas", instance.ExtraAndEffectDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceUnitData>)));
            // The only property that is not a plain list: each int key maps to its own
            // List<ResourceUnitData>. Its converter is looked up for that exact generic Dictionary
            // type.
            writer.WriteProperty("ResourceMap", instance.ResourceMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<ResourceUnitData>>)));
            
        }

        // Fills an object that already exists instead of creating one. Properties can arrive in
        // any order, because each name is matched on its own. A field whose name is absent keeps
        // its current value. If a name appears twice, the later value overwrites the earlier one.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ResourceReferenceConfigure)obj;
            // Every branch consumes the current value before the loop moves to the next name,
            // either through Read or through Skip.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "BgmResUnitDatas":
                        // The list is read using only its generic type argument and no explicit
                        // ES3Type. That argument has to be the same List<ResourceUnitData> type
                        // the writer looked up.
                        instance.BgmResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "SoundResUnitDatas":
                        instance.SoundResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "VoiceResUnitDatas":
                        instance.VoiceResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "HeadIconResUnitDatas":
                        instance.HeadIconResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "CGResUnitDatas":
                        instance.CGResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "CloseUpResUnitDatas":
                        instance.CloseUpResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    // Matches the written key exactly, including the "Daras" spelling.
                    case "ItemIconResUnitDaras":
                        instance.ItemIconResUnitDaras = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "MythologicalResUnitDatas":
                        instance.MythologicalResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "SkillIconResUnitDatas":
                        instance.SkillIconResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "BuffIconResUnitDatas":
                        instance.BuffIconResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "MagicIconResUnitDatas":
                        instance.MagicIconResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "ModuleCoverResUnitDatas":
                        instance.ModuleCoverResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "RelationSkillIconDatas":
                        instance.RelationSkillIconDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "CharaSprUnitDatas":
                        instance.CharaSprUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "EffectResUnitDatas":
                        instance.EffectResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "RoleModelUnitDatas":
                        instance.RoleModelUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "SpecUnitDatas":
                        instance.SpecUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "MeshMapNodeIconResUnitDatas":
                        instance.MeshMapNodeIconResUnitDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "TextModSceneDatas":
                        instance.TextModSceneDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "ExploreSkillDatas":
                        instance.ExploreSkillDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "LogoDatas":
                        instance.LogoDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "OptionTipDatas":
                        instance.OptionTipDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "GameAchievementDatas":
                        instance.GameAchievementDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "RoleModelAnimDatas":
                        instance.RoleModelAnimDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "ShopRoleTextureDatas":
                        instance.ShopRoleTextureDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "MapBgDatas":
                        instance.MapBgDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "SceneTextureDatas":
                        instance.SceneTextureDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "ScenePreviewDatas":
                        instance.ScenePreviewDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "ExtraAndEffectDatas":
                        instance.ExtraAndEffectDatas = reader.Read<System.Collections.Generic.List<ResourceUnitData>>();
                        break;
                    case "ResourceMap":
                        // The type argument must be the same Dictionary<int,
                        // List<ResourceUnitData>> the writer used. Otherwise the stored map is
                        // decoded as a different shape.
                        instance.ResourceMap = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<ResourceUnitData>>>();
                        break;
                    // Unknown names, such as a key left in older data for a field that no longer
                    // has a case, are passed over. This lets the load continue and the remaining
                    // fields still be assigned.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates the target with the parameterless constructor and then fills it through the
        // two-argument overload. Any field absent from the data keeps whatever value that
        // constructor gave it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ResourceReferenceConfigure();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Converter for ResourceReferenceConfigure[]. It delegates each element to the single-object
    /// converter above.
    /// </summary>
    public class ES3UserType_ResourceReferenceConfigureArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter is read from the static field at this moment. If
        /// ES3UserType_ResourceReferenceConfigure has not been constructed yet, the base receives
        /// null.
        /// </summary>
        public ES3UserType_ResourceReferenceConfigureArray() : base(typeof(ResourceReferenceConfigure[]), ES3UserType_ResourceReferenceConfigure.Instance)
        {
            Instance = this;
        }
    }
}
