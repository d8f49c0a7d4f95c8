/*
 * Shows one item icon in character creation and opens a detailed tip for it while selected. Fresh
 * loads the icon asynchronously by item id; OnSelect and OnDeselect open and close the shared tip
 * panel using the stored id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharGenSmallItemElement : MonoBehaviour
{
    public UnityEngine.UI.Image Image_Item;

    public UnityEngine.UI.Image Image_Frame;

    public UnityEngine.UI.Button Button_Click;

    private int _itemId;

    /// <summary>
    /// async void, so callers cannot await it: the sprite is assigned only after the load
    /// completes, and an unknown id leaves the previous sprite in place while still storing the id.
    /// </summary>
    public async void Fresh(int id)
    {
        Image_Frame.gameObject.SetActive(false);
        _itemId = id;
        var data = Singleton<ResManager>.Instance.ItemFactory.GetData(id);
        if (data != null)
        {
            Sprite tempSprite = null;
            await ResourceLibraryHelper.GetResLoad(data.Config.IconPathReference, (Sprite o) => { tempSprite = o; });
            Image_Item.sprite = tempSprite;
        }
    }

    public void OnSelect()
    {
        // A dynamic item wrapper is built from the factory entry so the tip panel can render it,
        // anchored at this element's position with right-top alignment.
        MOD_Dynamic_Item dynamicItem = new MOD_Dynamic_Item();
        var item = Singleton<ResManager>.Instance.ItemFactory.Find(_itemId);
        dynamicItem.Install(item);
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(dynamicItem, transform.position, Vector3.zero,
            ETipAlignmentType.RightTop);
    }

    public void OnDeselect()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    public void Awake()
    {
        Image_Item = this.gameObject.transform.Find("Image_Item").GetComponent<UnityEngine.UI.Image>();
        Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<UnityEngine.UI.Image>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
    }
}
