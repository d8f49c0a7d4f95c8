/*
 * Sets a record view's title text from a localization key. Fresh awaits nothing, so its task is
 * complete when it returns.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UIAvgRecordViewTitleElement : MonoBehaviour
{
    public Text Text_TitTxt;

    public async Task Fresh(string contentStr)
    {
        GameHelper.SetLocalization(Text_TitTxt, contentStr);
    }

    public void Awake()
    {
        Text_TitTxt = gameObject.transform.Find("Text_TitTxt").GetComponent<Text>();
    }
}
