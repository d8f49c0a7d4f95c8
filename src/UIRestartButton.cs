/*
 * Hooks the Button on this GameObject, if present, to Run during Awake, clearing existing
 * listeners first so Run is its only click handler.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 放到按钮上，点击之后重新开始战斗
/// </summary>
public class UIRestartButton : MonoBehaviour
{
    // Use this for initialization
    public void Awake()
    {
        Button btn = gameObject.GetComponent<Button>();
        if (btn != null)
        {
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(Run);
        }
    }
    public void Run()
    {
    }
}
