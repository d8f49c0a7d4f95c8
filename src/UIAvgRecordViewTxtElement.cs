/*
 * Writes the same localized string into two Text components of a record view entry: a base text
 * and a content text nested under it.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UIAvgRecordViewTxtElement : MonoBehaviour
{
    public Text Text_BaseContentStr;
    public Text Text_ContentStr;

    public async Task Fresh(string contentStr)
    {
        GameHelper.SetLocalization(Text_BaseContentStr, contentStr);
        GameHelper.SetLocalization(Text_ContentStr, contentStr);
    }

    public void Awake()
    {
        Text_BaseContentStr = gameObject.transform.Find("Text_BaseContentStr").GetComponent<Text>();
        // The content text is found under the base text, so this lookup depends on that child
        // hierarchy.
        Text_ContentStr = gameObject.transform.Find("Text_BaseContentStr/Text_ContentStr").GetComponent<Text>();
    }
}
