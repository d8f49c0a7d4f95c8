using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 探索提示特效(Effect/FX/SearchTip/FX_Searchtip): the tip shown over an element the hero can
/// explore, carrying the explore option's text.
/// </summary>
public class FXSearchtip : MonoBehaviour
{
    public Text Text_Tip;

    public void FreshTipText(string text)
    {
        if (Text_Tip != null)
        {
            Text_Tip.text = text;
        }
    }
}
