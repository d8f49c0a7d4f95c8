/*
 * Displays one integer in a child text found by path in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpacePointElement : MonoBehaviour
{
    public Text Text_Num;
    public void Fresh(int num)
    {
        Text_Num.text = num.ToString();
    }

    public void Awake()
    {
        this.Text_Num = ((Component) this.gameObject.transform.Find("Text_Num")).GetComponent<Text>();
    }
}
