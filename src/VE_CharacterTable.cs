/*
 * Lists character rows in the creator. Fresh wraps each character factory row in a
 * VE_CharacterWrapper, and CreateNew opens the config view on a new CharacterData. Each wrapper
 * resolves its career's display name from the cached career sheet. For the icon it takes the first
 * idle animation frame, either from a role model found by name or from a model prefab loaded
 * through the row's path reference.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(5)]
public class VE_CharacterTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "角色表"
            };
    }


    /// <summary>
    /// BuiltIn mode lists built-in rows then UGC rows, External mode lists only RTE rows, and any
    /// other mode leaves TableWrappers empty after the clear.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.CharaFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CharacterWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.CharaFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CharacterWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.CharaFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CharacterWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.CharacterData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_CharacterWrapper : VE_BaseWrapper
{
    /// <summary>
    /// Set only when the row links to a career whose Id is found in the cached career sheet;
    /// otherwise it stays null.
    /// </summary>
    public string CareerName;

    public MOD.CharacterData CharacterData => Data as MOD.CharacterData;

    public VE_CharacterWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    /// <summary>
    /// Being async void, the constructor may return before either icon load resumes, so Icon can
    /// arrive after Id, Name and CareerName are already set.
    /// </summary>
    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        Id = CharacterData.CharacterId;
        if (CharacterData.CharacterName != null)
        {
            Name = CharacterData.CharacterName.GetValue();
        }

        // A Career link whose Type is None counts as no career at all.
        if (CharacterData.Career != null && CharacterData.Career.Type != MOD.ESheetType.None)
        {
            var careerData = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.GetConfig<MOD.CareerData>(MOD.ESheetType.Career);

            var careerInfo = careerData.Find(o => o.Id == CharacterData.Career.Id);
            if (careerInfo != null)
            {
                CareerName = careerInfo.Name.GetValue();
            }
        }

        // Only the model-path branch assigns loadObj, so the component lookup further down runs
        // only for rows without a RoleModeName.
        GameObject loadObj = null;
        if (!string.IsNullOrEmpty(CharacterData.RoleModeName))
        {
            // A named role model takes priority over ModelPathReference. The icon is loaded from
            // the first frame of its animation keyed "idle"; a missing "idle" entry or an empty
            // frame list leaves Icon null.
            var roleModel = MODHelper.GetTarRoleModel(CharacterData.RoleModeName);

            if (roleModel != null)
            {
                var anim = roleModel.AnimationList.Find(o => o.Key == "idle");
                if (anim != null)
                {
                    if (anim.SpriteDatas != null && anim.SpriteDatas.Count>0)
                    {
                        await ResourceLibraryHelper.GetResLoad(anim.SpriteDatas[0].AnimSprite, (o) =>
                        {
                            Icon = o;
                        });
                    }
                }
            }
        }
        else
        {
            // A reference with an empty key is treated the same as no model.
            if (CharacterData.ModelPathReference != null && !string.IsNullOrEmpty(CharacterData.ModelPathReference.Key))
            {
                await ResourceLibraryHelper.GetResLoad(CharacterData.ModelPathReference, false, (o) =>
                {
                    loadObj = o;
                });
            }
        }

        if (loadObj != null)
        {
            var roleModel = loadObj.GetComponent<RoleModel>();
            if (roleModel != null)
            {
                // For a loaded prefab, both frame lists are checked in turn, and a non-empty
                // Sprites list wins because it is assigned second. For example, if both lists have
                // frames, Icon ends up as Sprites[0].
                var anim = roleModel.SpriteAnim.AnimationList.Find(o => o.Key == "idle");
                if (anim != null)
                {
                    if (anim.SpriteDatas != null && anim.SpriteDatas.Count>0)
                    {
                        Icon = anim.SpriteDatas[0].Sprite;
                    }
                    if (anim.Sprites != null && anim.Sprites.Count>0)
                    {
                        Icon = anim.Sprites[0];
                    }
                }

                // As a last fallback, the icon is whatever sprite the model's renderer currently
                // holds.
                if (Icon == null)
                {
                    Icon = roleModel.SpriteRender.sprite;
                }
            }
        }
    }
}
