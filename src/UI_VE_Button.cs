 /*
  * Pooled button row. Fresh sets a localized title and replaces all click listeners with callBack,
  * so a reused button never fires an earlier callback. Clear recycles it into Pool_Button.
  */
 using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_VE_Button : MonoBehaviour,I_VEComponent
{
    public Text Text_Title;
    public void Fresh(string nameStr,UnityAction callBack)
    {
        Text_Title.SetLocalization(nameStr);
        var btn = GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(callBack);
        
    }
    public void Clear()
    {
       
        PrefabSingleton<UIVisualElementPool>.Instance.Pool_Button.Recycle(transform);
    }
    public Transform GetEleTrs() {return transform;}
    public void Awake()
    {
        Text_Title = transform.Find("Text_Title").GetComponent<Text>();
    }
}
