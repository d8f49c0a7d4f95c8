/*
 * Picks a room sprite at runtime and passes it to a callback. It loads the first branch entry
 * whose texture is set and whose checks pass for the map hero, or else the default texture. Branch
 * entries are saved through ConfigChecks, like the other trigger data.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class TextureTrigger  : MOD_ES3Data
{

    [LabelText("默认资源")]
    public TextureResourceReference DefaultTexture = new TextureResourceReference { ReferenceType = ETextureReferenceType.TextModScene };

    [LabelText("分支配置")]
    public List<RoomTextureTriggerData> TextureTriggers = new List<RoomTextureTriggerData>();

    public async Task GetResLoad(UnityAction<Sprite> callback)
    {
        Sprite sprite = null;

        // Only the first matching entry is tried. If entry A fails and entry B passes, B loads and
        // later entries are never checked.
        for (var i = 0; i < TextureTriggers.Count; i++)
        {
            if (TextureTriggers[i].Texture != null
                && BattleHelper.TriggerChecks(TextureTriggers[i].Checks, BattleHelper.MapHero))
            {
                await ResourceLibraryHelper.GetResLoad(TextureTriggers[i].Texture, (Sprite o) => { sprite = o; });
                break;
            }
        }

        // This also runs when a matching entry's load returned no sprite, so it falls back to the
        // default.
        if (sprite == null && DefaultTexture != null)
        {
            await ResourceLibraryHelper.GetResLoad(DefaultTexture, (Sprite o) => { sprite = o; });
        }

        // The callback gets null when nothing loaded.
        callback?.Invoke(sprite);
    }
}

public class RoomTextureTriggerData : MOD_ES3Data
{

    [ES3NonSerializable]
    List<IBranchCheck> _cachChecks = new List<IBranchCheck>();

    [ObsoleteRead]
    public List<IBranchCheck> Checks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
            return _cachChecks;
        }
        set
        {
            ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
        }
    }

    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

    public TextureResourceReference Texture = new TextureResourceReference { ReferenceType = ETextureReferenceType.TextModScene };

}
