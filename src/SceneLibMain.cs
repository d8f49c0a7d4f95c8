/*
 * Hides its own GameObject on Close, and SetDialog copies Talk into TextDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLibMain : MonoBehaviour
{
    public string Talk;
    public Text TextDialog;
    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void SetDialog()
    {
        TextDialog.text = Talk;
    }
}
