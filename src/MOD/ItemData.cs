/*
 * Defines one item's configuration record, edited through Odin inspector attributes and identified
 * by either a numeric ItemId or a string UniqueKey. GetConfigName and GetUniqueId resolve that
 * identity, preferring UniqueKey when it is set and falling back to ItemId. ItemType drives
 * CreateEquipmentConfig, which swaps EquipmentConfigData for a weapon or equipment subclass, and
 * the Weapon and Equip accessors read it back only when the type matches. GetConfigDamageAttr
 * merges weapon damage attributes with those implied by the static and dynamic affix lists, while
 * FreshAffixByDamageData works the other way, adding affixes for each weapon damage attribute.
 * FreshIcon fills the editor-only ItemIcon sprite from the icon reference or from IconPath.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using GamePlayEvent;
using Game;

namespace MOD
{
    [LabelText("道具")]
    public class ItemData : BaseSheetData
    {
        /// <summary>
        /// Folder name returned by GetFolderName for every item record.
        /// </summary>
        public const string FolderName = "Game/Item";

        /// <summary>
        /// Inspector visibility predicate for UniqueKey: the key field is shown only while ItemId
        /// is 0, so records identified by a number never expose the key field.
        /// </summary>
        public bool ShowUniqueKeyField()
        {
            if (ItemId == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Inspector visibility predicate for ItemId: the field is hidden as soon as UniqueKey has
        /// text, and otherwise shown only when ItemId is nonzero. A fresh record with ItemId 0 and
        /// no key therefore shows only the UniqueKey field.
        /// </summary>
        public bool ShowItemIdField()
        {
            if (!string.IsNullOrEmpty(UniqueKey))
            {
                return false;
            }
            if (ItemId != 0)
            {
                return true;
            }
            return false;
        }
        [TabGroup("基础信息"), LabelText("道具ID"), ShowIf("ShowItemIdField")]
        public Int32 ItemId = 0;
        /// <summary>
        /// When non-empty, UniqueKey takes precedence over ItemId in both GetConfigName and
        /// GetUniqueId.
        /// </summary>
        [TabGroup("基础信息"), LabelText("道具标识"), ShowIf("ShowUniqueKeyField")]
        public String UniqueKey;
        [TabGroup("基础信息"), LabelText("道具名称")]
        public LocalizationItemKeyData ItemName = new LocalizationItemKeyData();
        [TabGroup("基础信息"), LabelText("道具描述")]
        public LocalizationItemKeyData ItemDes = new LocalizationItemKeyData();
        [LabelText("效果描述"), HideInInspector]
        public LocalizationItemKeyData ItemEffectDes = new LocalizationItemKeyData();
        [TabGroup("基础信息"), LabelText("道具icon配置")]
        public TextureResourceReference IconPathReference = new TextureResourceReference() { ReferenceType = ETextureReferenceType.ItemIcon };

        /// <summary>
        /// Preview sprite that is excluded from Easy Save serialization and is filled by FreshIcon
        /// rather than stored.
        /// </summary>
        [ES3NonSerializable, ShowIf("@UnityEngine.Application.isPlaying == false")]
        public Sprite ItemIcon = null;
        /// <summary>
        /// Fallback resource path that FreshIcon loads when the icon reference yields no sprite.
        /// </summary>
        [HideInInspector]
        public string IconPath;
        [TabGroup("额外数据"), LabelText("道具价格")]
        public Int32 Price = 0;
        /// <summary>
        /// The Range attribute constrains only inspector editing to 0 through 10.
        /// </summary>
        [TabGroup("额外数据"), LabelText("道具充能"), Range(0, 10)]
        public Int32 ChargingCount = 0;
        [TabGroup("额外数据"), LabelText("替换充能消耗配置(目前仅用于枪械射击消耗)")]
        public List<ReplaceChargingConfigData> ReplaceChargingConfig = new List<ReplaceChargingConfigData>();
        [TabGroup("额外数据"), LabelText("自动拆解(销毁)")]
        public Boolean AutoDestruct = false;
        [TabGroup("额外数据"), LabelText("无法卸下")]
        public Boolean IsCantDisboard = false;
        /// <summary>
        /// The state hook forces the foldout open on each inspector update, so the disassembly
        /// settings always stay expanded.
        /// </summary>
        [TabGroup("额外数据"), LabelText("拆解配置")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public ItemDisassembleData Disassemble = new ItemDisassembleData();
        [TabGroup("额外数据"), LabelText("自定义标记列表")]
        public List<String> TagList = new List<String>();
        [Sirenix.OdinInspector.ShowIf("@UnityEngine.Application.isPlaying == false"), LabelText("设计tag")]
        public EItemDesignTag DesignTag = EItemDesignTag.None;
        /// <summary>
        /// Attribute flags read by CanThrow and IsMythical, which in turn decide whether
        /// ThrowConfigData and MythicalId are shown in the inspector.
        /// </summary>
        [TabGroup("额外数据"), LabelText("关键词列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<EItemAttr> ItemAttrValue = new List<EItemAttr>();
        /// <summary>
        /// Changing the type in the inspector calls CreateEquipmentConfig, which replaces
        /// EquipmentConfigData and discards whatever was configured in it.
        /// </summary>
        [TabGroup("额外数据"), LabelText("道具类型"), OnValueChanged("CreateEquipmentConfig", false)]
        public EItemType ItemType = EItemType.Item;
        /// <summary>
        /// Both affix lists are read by GetConfigDamageAttr and appended to by
        /// FreshAffixByDamageData.
        /// </summary>
        [TabGroup("额外数据"), LabelText("静态道具词缀")]
        public List<ItemAffixData> ItemStaticAffixList = new List<ItemAffixData>();

        [TabGroup("额外数据"), LabelText("动态道具词缀")]
        public List<ItemAffixData> ItemDynamicAffixList = new List<ItemAffixData>();

        /// <summary>
        /// Visible only while ItemAttrValue contains Mythical.
        /// </summary>
        [TabGroup("额外数据"), ShowIf("@IsMythical==true"), LabelText("关联神话投影")]
        public Int32 MythicalId = 0;

        [TabGroup("使用效果"), LabelText("多效果配置")]
        public List<ItemInfoData> ConfigData = new List<ItemInfoData>();

        [TabGroup("额外数据"), LabelText("绑定角色(不能偷窃赠与)")]
        public Boolean IsBindCharacter = false;

        /// <summary>
        /// Starts as a plain base instance, for which Weapon and Equip return null until
        /// CreateEquipmentConfig installs a subclass. It is set to null when the type is switched
        /// back to Item.
        /// </summary>
        [TabGroup("武器装备效果"), LabelText("武器&装备配置"), ShowIf("@ItemType != EItemType.Item")]
        public BaseEquipmentConfigData EquipmentConfigData = new BaseEquipmentConfigData();

        /// <summary>
        /// Hidden from the inspector and excluded from Easy Save serialization.
        /// </summary>
        [HideInInspector]
        [ES3NonSerializable]
        public EExploreSkill UniteSkill = EExploreSkill.None;

        /// <summary>
        /// Visible only while ItemAttrValue contains CanThrow.
        /// </summary>
        [TabGroup("投掷效果"), LabelText("可投掷配置"), ShowIf("@CanThrow == true")]
        public ThrowItemInfoData ThrowConfigData = new ThrowItemInfoData();

        [TabGroup("其他效果"), LabelText("获取道具时的效果")]
        public List<Item_CheckOption> GetItemOpts = new List<Item_CheckOption>();

        [TabGroup("其他效果"), LabelText("结算触发事件")]
        public List<BaseModuleEndingOption> EndingOpts = new List<BaseModuleEndingOption>();

        /// <summary>
        /// Returns UniqueKey when it is set, otherwise the decimal text of ItemId; for example,
        /// ItemId 1024 with no key gives "1024".
        /// </summary>
        public override string GetConfigName()
        {
            if (!string.IsNullOrEmpty(UniqueKey))
            {
                return UniqueKey;
            }
            return ItemId.ToString();
        }
        public override string GetFolderName()
        {
            return FolderName;
        }
        /// <summary>
        /// A non-empty UniqueKey is converted with GameHelper.UniqueKeyToInt, and a result of 0 is
        /// treated as a failure: it is logged as an error and replaced by ItemId. With an empty
        /// key, ItemId is returned directly, so an item with neither a key nor an id yields 0.
        /// </summary>
        public override Int32 GetUniqueId()
        {
            Int32 result = 0;
            if (!string.IsNullOrEmpty(UniqueKey))
            {
                result = GameHelper.UniqueKeyToInt(UniqueKey);
                if (result != 0)
                {
                    return result;
                }
                Debug.LogError("转换道具标识为数值失败,转换标识：" + UniqueKey);
            }
            result = ItemId;
            return result;
        }

        /// <summary>
        /// Typed view of EquipmentConfigData. It is null when ItemType is not Weapon or when the
        /// stored config is not a WeaponConfigData, so callers must null-check it.
        /// </summary>
        public WeaponConfigData Weapon
        {
            get
            {
                if (ItemType != EItemType.Weapon)
                {
                    return null;
                }
                return EquipmentConfigData as WeaponConfigData;
            }
        }

        /// <summary>
        /// Follows the same pattern as Weapon, but for Equipe items and EquipConfigData.
        /// </summary>
        public EquipConfigData Equip
        {
            get
            {
                if (ItemType != EItemType.Equipe)
                {
                    return null;
                }
                return EquipmentConfigData as EquipConfigData;
            }
        }

        /// <summary>
        /// CanThrow and IsMythical are linear scans of ItemAttrValue, recomputed on each access,
        /// and they also drive the ShowIf conditions on the fields above.
        /// </summary>
        public Boolean CanThrow
        {
            get
            {
                return ItemAttrValue.Contains(EItemAttr.CanThrow);
            }
        }

        public bool IsMythical
        {
            get
            {
                return ItemAttrValue.Contains(EItemAttr.Mythical);
            }
        }

        /// <summary>
        /// Replaces EquipmentConfigData according to ItemType: null for Item, and a fresh
        /// WeaponConfigData or EquipConfigData for the other two. Any other ItemType value leaves
        /// the current config untouched. Each call discards the previous weapon or equipment
        /// settings.
        /// </summary>
        public void CreateEquipmentConfig()
        {
            switch (ItemType)
            {
                case EItemType.Item:
                    EquipmentConfigData = null;
                    break;
                case EItemType.Weapon:
                    EquipmentConfigData = new WeaponConfigData();
                    break;
                case EItemType.Equipe:
                    EquipmentConfigData = new EquipConfigData();
                    break;
            }
        }

        public void Fresh()
        {
            FreshIcon();
        }

        /// <summary>
        /// Picks the sprite in priority order: the reference's ResSprite first, then a sprite
        /// loaded from IconPath. A null reference behaves like one without a sprite. When neither
        /// source is available, ItemIcon keeps its previous value.
        /// </summary>
        public void FreshIcon()
        {
            if (IconPathReference != null)
            {
                if (IconPathReference.ResSprite != null)
                {
                    ItemIcon = IconPathReference.ResSprite;
                }
                else if (!string.IsNullOrEmpty(IconPath))
                {
                    ItemIcon = GameHelper.LoadRes<Sprite>(IconPath);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(IconPath))
                {
                    ItemIcon = GameHelper.LoadRes<Sprite>(IconPath);
                }
            }
        }

        /// <summary>
        /// Builds a de-duplicated list of damage attributes in insertion order: weapon AddAttrs
        /// first, then attributes mapped from static affixes, then those from dynamic affixes. For
        /// example, AddAttrs [FireSource, Bleed, FireSource] with a static FireSource affix and a
        /// dynamic Fracture affix returns [FireSource, Bleed, Blunt]. Non-weapon items contribute
        /// only affix-derived attributes.
        /// </summary>
        public List<EDamageAttr> GetConfigDamageAttr()
        {
            List<EDamageAttr> attList = new List<EDamageAttr>();
            // Weapon is null unless the item is a weapon holding a WeaponConfigData, so this guard
            // also skips equipment and plain items.
            if (this.Weapon != null && this.Weapon.Damage != null && this.Weapon.Damage.AddAttrs != null)
            {
                for (int i = 0; i < Weapon.Damage.AddAttrs.Count; i++)
                {
                    EDamageAttr eDamageAttr = Weapon.Damage.AddAttrs[i];
                    if (attList.Contains(eDamageAttr) == false)
                    {
                        attList.Add(eDamageAttr);
                    }
                }
            }
            if(ItemStaticAffixList != null && ItemStaticAffixList.Count > 0)
            {
                for (int i = 0; i < ItemStaticAffixList.Count; i++)
                {
                    var itemAffix = ItemStaticAffixList[i];
                    EDamageAttr damageAttr = EDamageAttr.None;
                    // Only five static affix types map to damage attributes. Any other type, such
                    // as LightFire, Perceive or BreakAction, leaves None and is skipped.
                    switch (itemAffix.StaticAffixType)
                    {
                        case EItemStaticAffixType.FireSource:
                            damageAttr = EDamageAttr.FireSource;
                            break;
                        case EItemStaticAffixType.Inflammable:
                            damageAttr = EDamageAttr.Flammable;
                            break;
                        case EItemStaticAffixType.Explosive:
                            damageAttr = EDamageAttr.Explosive;
                            break;
                        case EItemStaticAffixType.Electric:
                            damageAttr = EDamageAttr.Electric;
                            break;
                        case EItemStaticAffixType.Paralysis:
                            damageAttr = EDamageAttr.Paralysis;
                            break;
                    }
                    if(damageAttr != EDamageAttr.None && attList.Contains(damageAttr) == false)
                    {
                        attList.Add(damageAttr);
                    }
                }
            }
            if (ItemDynamicAffixList != null && ItemDynamicAffixList.Count > 0)
            {
                for (int i = 0; i < ItemDynamicAffixList.Count; i++)
                {
                    var itemAffix = ItemDynamicAffixList[i];
                    EDamageAttr damageAttr = EDamageAttr.None;
                    // The naming crosses here: the dynamic Fracture affix maps to Blunt, while
                    // FractureOnly maps to Fracture. _AddAffixData applies the inverse pairing.
                    switch (itemAffix.DynamicAffixType)
                    {
                        case EItemDynamicAffixType.Bleed:
                            damageAttr = EDamageAttr.Bleed;
                            break;
                        case EItemDynamicAffixType.Fracture:
                            damageAttr = EDamageAttr.Blunt;
                            break;
                        case EItemDynamicAffixType.ArmorPiercing:
                            damageAttr = EDamageAttr.ArmorPiercing;
                            break;
                        case EItemDynamicAffixType.ArmorDestory:
                            damageAttr = EDamageAttr.ArmorDestory;
                            break;
                        case EItemDynamicAffixType.FractureOnly:
                            damageAttr = EDamageAttr.Fracture;
                            break;
                    }
                    if (damageAttr != EDamageAttr.None && attList.Contains(damageAttr) == false)
                    {
                        attList.Add(damageAttr);
                    }
                }
            }
            return attList;
        }

        /// <summary>
        /// Inspector button that adds an affix for each weapon damage attribute. It only adds and
        /// never removes entries. Repeated clicks create no duplicates, because _AddAffixData
        /// checks for an existing entry first.
        /// </summary>
        [Button("根据伤害配置刷新词缀")]
        public void FreshAffixByDamageData()
        {
            if (this.Weapon != null && this.Weapon.Damage != null && this.Weapon.Damage.AddAttrs != null)
            {
                for (int i = 0; i < Weapon.Damage.AddAttrs.Count; i++)
                {
                    EDamageAttr eDamageAttr = Weapon.Damage.AddAttrs[i];
                    _AddAffixData(eDamageAttr);
                }
            }
        }

        /// <summary>
        /// Maps one damage attribute to a static or dynamic affix. The affix is appended only if
        /// the matching list has no entry with the same IsStatic flag and affix type. Poison,
        /// DouseFire and any attribute not listed add nothing.
        /// </summary>
        private void _AddAffixData(EDamageAttr damageAttr)
        {
            switch (damageAttr)
            {
                case EDamageAttr.FireSource:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.FireSource) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.FireSource
                            });
                        }
                    }; break;
                case EDamageAttr.Flammable:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.Inflammable) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.Inflammable
                            });
                        }
                    }; break;
                case EDamageAttr.Explosive:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.Explosive) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.Explosive
                            });
                        }
                    }; break;
                case EDamageAttr.Electric:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.Electric) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.Electric
                            });
                        }
                    }; break;
                case EDamageAttr.Bleed:
                    {
                        if (ItemDynamicAffixList.Find(o => o.IsStatic == false && o.DynamicAffixType == EItemDynamicAffixType.Bleed) == null)
                        {
                            ItemDynamicAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = false,
                                DynamicAffixType = EItemDynamicAffixType.Bleed
                            });
                        }
                    }; break;
                case EDamageAttr.Fracture:
                    {
                        if (ItemDynamicAffixList.Find(o => o.IsStatic == false && o.DynamicAffixType == EItemDynamicAffixType.FractureOnly) == null)
                        {
                            ItemDynamicAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = false,
                                DynamicAffixType = EItemDynamicAffixType.FractureOnly
                            });
                        }
                    }; break;
                case EDamageAttr.ArmorPiercing:
                    {
                        if (ItemDynamicAffixList.Find(o => o.IsStatic == false && o.DynamicAffixType == EItemDynamicAffixType.ArmorPiercing) == null)
                        {
                            ItemDynamicAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = false,
                                DynamicAffixType = EItemDynamicAffixType.ArmorPiercing
                            });
                        }
                    }; break;
                case EDamageAttr.ArmorDestory:
                    {
                        if (ItemDynamicAffixList.Find(o => o.IsStatic == false && o.DynamicAffixType == EItemDynamicAffixType.ArmorDestory) == null)
                        {
                            ItemDynamicAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = false,
                                DynamicAffixType = EItemDynamicAffixType.ArmorDestory
                            });
                        }
                    }; break;
                case EDamageAttr.Paralysis:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.Paralysis) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.Paralysis
                            });
                        }
                    }; break;
                case EDamageAttr.LightFire:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.LightFire) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.LightFire
                            });
                        }
                    }; break;
                case EDamageAttr.Perceive:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.Perceive) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.Perceive
                            });
                        }
                    }; break;
                // Blunt becomes the dynamic Fracture affix, mirroring the Fracture-to-Blunt
                // mapping in GetConfigDamageAttr.
                case EDamageAttr.Blunt:
                    {
                        if (ItemDynamicAffixList.Find(o => o.IsStatic == false && o.DynamicAffixType == EItemDynamicAffixType.Fracture) == null)
                        {
                            ItemDynamicAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = false,
                                DynamicAffixType = EItemDynamicAffixType.Fracture
                            });
                        }
                    }; break;
                case EDamageAttr.Poison:
                case EDamageAttr.DouseFire:
                    break;
                case EDamageAttr.BreakAction:
                    {
                        if (ItemStaticAffixList.Find(o => o.IsStatic == true && o.StaticAffixType == EItemStaticAffixType.BreakAction) == null)
                        {
                            ItemStaticAffixList.Add(new ItemAffixData()
                            {
                                IsStatic = true,
                                StaticAffixType = EItemStaticAffixType.BreakAction
                            });
                        }
                    }; break;
            }
        }

        /// <summary>
        /// Design classification stored in DesignTag. None is the default and carries no label.
        /// </summary>
        public enum EItemDesignTag
        {
            None = 0,

            [LabelText("通用设计")]
            Common = 1,

            [LabelText("模组设计")]
            Story = 2,

            [LabelText("废弃设计")]
            Deprecated = 3,

            [LabelText("非通用设计")]
            UnCommon = 4,
        }
    }
}
