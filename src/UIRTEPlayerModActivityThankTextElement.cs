/*
 * Displays a single name in a title text; Fresh only sets that text, and Clear leaves the element
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRTEPlayerModActivityThankTextElement : MonoBehaviour
{
    public Image Image_Frame;
    public Text Text_Title;
    public void Fresh(string name)
    {
        Text_Title.text = name;
    }
    
    public void Clear()
    {
        
    }
    
    public void Awake()
    {
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Text_Title = gameObject.transform.Find("Text_Title").GetComponent<Text>();
    }
}
