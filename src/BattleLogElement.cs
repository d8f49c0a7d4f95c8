/*
 * Fills a battle log row's title and content texts, which Awake finds by child path, replacing any
 * references set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleLogElement : MonoBehaviour
{

    public Text Text_LogTitle;
    public Text Text_LogContent;

    /// <summary>
    /// 设置日志标题和内容
    /// </summary>
    public void SetElement(string titleStr, string msgStr)
    {
        Text_LogTitle.text = titleStr;
        Text_LogContent.text = msgStr;
    }

    public void Awake()
    {
        Text_LogTitle = gameObject.transform.Find("Image/Text_LogTitle").GetComponent<Text>();
        Text_LogContent = gameObject.transform.Find("Text_LogContent").GetComponent<Text>();    
    }
}
