/*
 * Draws an NPC avatar for a room slot. SetNPCAvatar loads the role's head icon; if that fails, it
 * shows a generic creature picture for non-human roles, and otherwise clears the sprite and logs
 * an error. Reset restores the default look, and the invisibility overlay is toggled separately.
 */
using System;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomNPCElement : MonoBehaviour
{
    public UIImageSwitch ImageSwitch_CommonMonster;
    public Image Image_Avatar;
    public Image Image_Invisible;

    /// <summary>
    /// Default look: the avatar is shown but empty, and both the generic picture and the invisible
    /// overlay are hidden.
    /// </summary>
    public void Reset()
    {
        SetInvisibleState(false);
        Image_Avatar.sprite = null;
        Image_Avatar.gameObject.SetActive(true);
        ImageSwitch_CommonMonster.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns a Task so callers can await the load. A null role only resets the two image toggles
    /// and keeps the current sprite.
    /// </summary>
    public async System.Threading.Tasks.Task SetNPCAvatar(BattleRole role)
    {
        Image_Avatar.gameObject.SetActive(true);
        ImageSwitch_CommonMonster.gameObject.SetActive(false);
        if (role != null)
        {
            Sprite avatar = null;
            
            // role.Data may be null here; the fallback branch below handles that case.
            if (role.Data?.HeadIcon != null)
            {
                await ResourceLibraryHelper.GetResLoad(role.Data.HeadIcon, (Sprite sprite) => { avatar = sprite; });
            }

            if (avatar != null)
            {
                Image_Avatar.sprite = avatar;
                GameHelper.AdjustImage(Image_Avatar, new Vector2(16,16));
            }
            else
            {
                if (role.Data != null && !role.Data.IsHuman)
                {
                    Image_Avatar.gameObject.SetActive(false);
                    ImageSwitch_CommonMonster.gameObject.SetActive(true);
                    // RoleType picks the image index: Monster is 0, MythicalCreature 1 and
                    // GreatOldOnes 2. Any other type leaves the switch on whatever image it last
                    // showed.
                    switch (role.Data.RoleType)
                    {
                        case ERoleType.Monster:
                            ImageSwitch_CommonMonster.SetImage(0);
                            break;
                        case ERoleType.MythicalCreature:
                            ImageSwitch_CommonMonster.SetImage(1);
                            break;
                        case ERoleType.GreatOldOnes:
                            ImageSwitch_CommonMonster.SetImage(2);
                            break;
                    }
                
                    // Returning here skips the error log, since the generic picture serves as the
                    // avatar.
                    return;
                }
                // Reached for human roles or when Data is null. The log uses ConfigId, which is
                // blank when Data is null.
                Image_Avatar.sprite = null;
                Debug.LogError( role.Data?.ConfigId + " 无头像资源");
            }
            
        }
    }

    public void SetInvisibleState(bool invisible)
    {
        Image_Invisible.gameObject.SetActive(invisible);
    }
    
    
    public void Awake()
    {
        ImageSwitch_CommonMonster = gameObject.transform.Find("ImageSwitch_CommonMonster").GetComponent<UIImageSwitch>();
        Image_Avatar = gameObject.transform.Find("Image_Avatar").GetComponent<Image>();
        Image_Invisible = gameObject.transform.Find("Image_Invisible").GetComponent<Image>();
    }
    
}
