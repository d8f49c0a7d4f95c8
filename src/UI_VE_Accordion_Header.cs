 /*
  * Pooled title row. Fresh shows showStr through SetLocalization, and Clear recycles the row into
  * Pool_Head without resetting its text.
  */
 using UnityEngine;
using UnityEngine.UI;

public class UI_VE_Accordion_Header : MonoBehaviour,I_VEComponent
{
    public Text Text_Title;
    
    
    public void Fresh(string showStr)
    {
        Text_Title.SetLocalization(showStr);
    }
    public void Clear()
    {
       
        PrefabSingleton<UIVisualElementPool>.Instance.Pool_Head.Recycle(transform);
    }
    public Transform GetEleTrs() {return transform;}
    public void Awake()
    {
        Text_Title = transform.Find("Text_Title").GetComponent<Text>();
    }
}
