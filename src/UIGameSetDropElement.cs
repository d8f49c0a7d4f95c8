/*
 * Label of one dropdown option on the settings page: ActiveText turns the text black when active
 * and white otherwise. Awake finds the Text_Self child by name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置页面，下拉菜单对象
/// </summary>
public class UIGameSetDropElement : MonoBehaviour
{
    /// <summary>
    /// 文本
    /// </summary>
    public Text Text_Self;
    
    /// <summary>
    /// 激活文本
    /// </summary>
    /// <param name="active">状态</param>
    public void ActiveText(bool active)
    {
        if (!active)
        {
            Text_Self.color = Color.white;
            return;
        }

        Text_Self.color = Color.black;
    }

    public void Awake()
    {
        Text_Self = gameObject.transform.Find("Text_Self").GetComponent<Text>();
    }
}
