/*
 * Lists partner records for the editor table by mode and wraps each with its id, module key,
 * localized name and an icon. The icon comes from one of two sources. One is a role model named by
 * the partner, whose idle animation gives its first sprite. The other is a model prefab whose
 * RoleModel component gives a sprite from its idle animation or from its renderer.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[PropertyOrder(16)]
public class VE_PartnerTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return new LocalizationGlobalKeyData() { InputText = "伙伴表" };
    }

    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.PartnerFactory.BuildIn.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_PartnerWrapper(o));
                });
                Singleton<ResManager>.Instance.Data.PartnerFactory.UGC.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_PartnerWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.PartnerFactory.RTE.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_PartnerWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        CreatorHelper.CreatorConfigView(new PartnerData());
    }
}

public class VE_PartnerWrapper : VE_BaseWrapper
{
    public VE_PartnerWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public PartnerData PartnerData
    {
        get { return Data as PartnerData; }
    }

    public string SourceModuleKey;

    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        var partner = PartnerData;
        Id = partner.PartnerId;
        SourceModuleKey = PartnerData.ModuleKey;
        if (PartnerData.CharacterName != null)
        {
            Name = PartnerData.CharacterName.GetValue();
        }

        GameObject loadObj = null;
        // A non-empty role model name takes priority, and the prefab path is tried only when the
        // name is null or empty. In the first branch loadObj stays null, so the block below does
        // not run.
        if (!string.IsNullOrEmpty(partner.RoleModeName))
        {
            RoleModelData model = MODHelper.GetTarRoleModel(partner.RoleModeName);
            if (model != null)
            {
                // Only the animation keyed "idle" is used. If the role model is missing, has no
                // idle animation, or that animation has no sprites, Icon is left unset.
                SpriteAnimationData animation = model.AnimationList.Find(o => o.Key == "idle");
                if (animation != null && animation.SpriteDatas != null && animation.SpriteDatas.Count > 0)
                {
                    await ResourceLibraryHelper.GetResLoad(animation.SpriteDatas[0].AnimSprite,
                        delegate(Sprite sprite) { Icon = sprite; });
                }
            }
        }
        else if (partner.ModelPathReference != null && !string.IsNullOrEmpty(partner.ModelPathReference.Key))
        {
            // The prefab load fills loadObj through the callback, and the await makes sure it is
            // set before the check below.
            await ResourceLibraryHelper.GetResLoad(partner.ModelPathReference, false,
                delegate(GameObject o) { loadObj = o; });
        }
        if (loadObj != null)
        {
            RoleModel roleModel = loadObj.GetComponent<RoleModel>();
            if (roleModel != null)
            {
                SpriteAnimationData animation = roleModel.SpriteAnim.AnimationList.Find(o => o.Key == "idle");
                if (animation != null)
                {
                    if (animation.SpriteDatas != null && animation.SpriteDatas.Count > 0)
                    {
                        Icon = animation.SpriteDatas[0].Sprite;
                    }

                    // Sprites is checked after SpriteDatas, so when both lists have entries the
                    // icon comes from Sprites[0].
                    if (animation.Sprites != null && animation.Sprites.Count > 0)
                    {
                        Icon = animation.Sprites[0];
                    }
                }

                // If neither list gave a sprite, the renderer's current sprite is used instead.
                if (Icon == null)
                {
                    Icon = roleModel.SpriteRender.sprite;
                }
            }
        }
    }
}
