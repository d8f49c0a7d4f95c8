/*
 * A skill-point square whose look is picked by image index through a UIImageSwitch child found in
 * Awake.
 */
using UnityEngine;

/// <summary>
/// 技能格子
/// </summary>
public class UISmallSkillPointElement : MonoBehaviour
{
    public UIImageSwitch ImageSwitch_BG;
    
    public void SetImage(int index)
    {
        ImageSwitch_BG.SetImage(index);
    }

    public void Awake()
    {
        this.ImageSwitch_BG = ((Component) this.gameObject.transform.Find("ImageSwitch_BG")).GetComponent<UIImageSwitch>();
    }

}
