/*
 * Shows one clue slot: an icon that is disabled when no sprite is given, plus a head marker that
 * Fresh always hides and SetHead toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoleClueElement : MonoBehaviour
{
    [HideInInspector] public Image Image_Clue;

    [HideInInspector] public Image Image_Head;

    /// <summary>
    /// Call SetHead(true) after Fresh to show the head, because Fresh resets it.
    /// </summary>
    public void Fresh(Sprite icon, bool active = false, bool activeItemBg = false)
    {
        Image_Clue.enabled = icon != null;
        Image_Clue.sprite = icon;
        SetHead(false);
    }

    public void SetHead(bool active)
    {
        Image_Head.gameObject.SetActive(active);
    }

    public void Awake()
    {
        this.Image_Clue = this.gameObject.transform.Find("Image_Clue").GetComponent<Image>();
        this.Image_Head = this.gameObject.transform.Find("Image_Head").GetComponent<Image>();
    }
}
