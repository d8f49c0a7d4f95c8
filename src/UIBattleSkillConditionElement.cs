/*
 * Shows the requirement icon for one battle skill condition. SetElement first hides every widget
 * through Reset, then shows at most one: the role, weapon, token or attribute image switch, or the
 * escape image, picked by ConditionType. Inside a switch the index chooses a sprite by condition
 * and by isReach. Reached images come first, then unreached ones in the same order. A bullet token
 * also writes the hero's current bullet count to Text_Count.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleSkillConditionElement : MonoBehaviour
{
    public UIImageSwitch    ImageSwitch_Role;
    public UIImageSwitch    ImageSwitch_Weapon;
    public UIImageSwitch    ImageSwitch_Token;
    public UIImageSwitch    ImageSwitch_Attr;
    public Image            Image_Escape;
    public Text             Text_Count;

    public void Reset()
    {
        Text_Count.gameObject.SetActive(false);
        ImageSwitch_Role.gameObject.SetActive(false);
        ImageSwitch_Weapon.gameObject.SetActive(false);
        ImageSwitch_Token.gameObject.SetActive(false);
        ImageSwitch_Attr.gameObject.SetActive(false);
        Image_Escape.gameObject.SetActive(false);
    }
    
    /// <param name="isReach">是否符合条件</param>
    public void SetElement(BattleSkillEvent.BattleSkillConditionData data,bool isReach)
    {
        // A null condition returns before Reset, so whatever the element showed before stays
        // visible.
        if (data == null)
        {
            return;
        }
        Reset();

        // Stays 0 when a parsed value matches no case, so an unlisted weapon, token or attribute
        // shows the first reached image.
        int imageIndex = 0;
        bool isRole = data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.HumanRole ||
                      data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.CanSpeakRole;
        // Weapon, token and attribute conditions need a non-empty Param. With an empty one no flag
        // is set, and after Reset nothing is visible.
        bool isWeapon = data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.HaveWeaponLimit && !string.IsNullOrEmpty(data.Param);
        bool isToken = data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.HaveTokenLimit && !string.IsNullOrEmpty(data.Param);
        bool isAttr = data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.HaveAttrLimit && !string.IsNullOrEmpty(data.Param);
        bool isEscape = data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.CanEscapeBattle;
        
        if (isRole)
        {
            ImageSwitch_Role.gameObject.SetActive(true);
            if (data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.HumanRole)
            {
                // Role images: reached HumanRole is 0 and CanSpeakRole is 1. Unreached they are 2
                // and 3.
                imageIndex = isReach ? 0 : 2;
            }
            else if (data.ConditionType == BattleSkillEvent.EBattleSkillConditionType.CanSpeakRole)
            {
                imageIndex = isReach ? 1 : 3;
            }
            ImageSwitch_Role.SetImage(imageIndex);
        }
        else if (isWeapon)
        {
            ImageSwitch_Weapon.gameObject.SetActive(true);
            
            // int.Parse throws on a non-numeric Param, while the token and attribute branches use
            // TryParse and fall back to index 0.
            EWeaponType target = (EWeaponType)int.Parse(data.Param);
            switch (target)
            {
                case EWeaponType.None:
                    // Weapon images are offset by six: an unreached Gun uses 5 + 6 = 11.
                    imageIndex = isReach ? 0 : 6;
                    break;
                case EWeaponType.Power:
                    imageIndex = isReach ? 1 : 7;
                    break;
                case EWeaponType.Dexterity:
                    imageIndex = isReach ? 2 : 8;
                    break;
                case EWeaponType.Skill:
                    imageIndex = isReach ? 3 : 9;
                    break;
                case EWeaponType.Shield:
                    imageIndex = isReach ? 4 : 10;
                    break;
                case EWeaponType.Gun:
                    imageIndex = isReach ? 5 : 11;
                    break;
            }
            
            ImageSwitch_Weapon.SetImage(imageIndex);
        }
        else if (isToken)
        {
            ImageSwitch_Token.gameObject.SetActive(true);
            if (int.TryParse(data.Param, out int num))
            {
                switch ((ERoleExtraAttribute)num)
                {
                    case ERoleExtraAttribute.Gold:
                        // Token images are offset by four: unreached Luck uses 3 + 4 = 7.
                        imageIndex = isReach ? 0 : 4;
                        break;
                    case ERoleExtraAttribute.Bullet:
                        // Only the bullet token shows a count: the hero's current Bullet
                        // attribute, whether or not the condition is met.
                        int myBullet = BattleHelper.BattleHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                        Text_Count.gameObject.SetActive(true);
                        Text_Count.text = myBullet.ToString();
                        imageIndex = isReach ? 1 : 5;
                        break;
                    case ERoleExtraAttribute.Parts:
                        imageIndex = isReach ? 2 : 6;
                        break;
                    case ERoleExtraAttribute.Luck:
                        imageIndex = isReach ? 3 : 7;
                        break;
                }
            }
            ImageSwitch_Token.SetImage(imageIndex);
        }
        else if (isAttr)
        {
            ImageSwitch_Attr.gameObject.SetActive(true);
            if (int.TryParse(data.Param, out int num))
            {
                switch ((EHeroAttribute)num)
                {
                    case EHeroAttribute.STR:
                        // Attribute images are offset by five: an unreached CON uses 4 + 5 = 9.
                        imageIndex = isReach ? 0 : 5;
                        break;
                    case EHeroAttribute.DEX:
                        imageIndex = isReach ? 1 : 6;
                        break;
                    case EHeroAttribute.INT:
                        imageIndex = isReach ? 2 : 7;
                        break;
                    case EHeroAttribute.POW:
                        imageIndex = isReach ? 3 : 8;
                        break;
                    case EHeroAttribute.CON:
                        imageIndex = isReach ? 4 : 9;
                        break;
                }
            }
            ImageSwitch_Attr.SetImage(imageIndex);
        }
        else if (isEscape)
        {
            // Escape has a single image, so isReach does not change what it shows.
            Image_Escape.gameObject.SetActive(true);
        }
    }

    public void Awake()
    {
        // Every path must exist under this object. Transform.Find returns null for a missing
        // child, and GetComponent on that null then throws.
        ImageSwitch_Role = this.gameObject.transform.Find("ImageSwitch_Role").GetComponent<UIImageSwitch>();
        ImageSwitch_Weapon = this.gameObject.transform.Find("ImageSwitch_Weapon").GetComponent<UIImageSwitch>();
        ImageSwitch_Token = this.gameObject.transform.Find("ImageSwitch_Token").GetComponent<UIImageSwitch>();
        ImageSwitch_Attr = this.gameObject.transform.Find("ImageSwitch_Attr").GetComponent<UIImageSwitch>();
        Image_Escape = this.gameObject.transform.Find("Image_Escape").GetComponent<UnityEngine.UI.Image>();
        Text_Count = this.gameObject.transform.Find("Text_Count").GetComponent<UnityEngine.UI.Text>();
    }
}
