/*
 * One item slot in the character generator. Fresh binds an item id and an anchor transform and
 * loads the item's icon. Hover or selection then opens or closes a shared detailed tip panel for
 * that item, placed next to the anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharGenItemElement : MonoBehaviour
{
    private int _itemId;

    public Transform TransPos;
    public Button Button_Click;
    public Image Image_NormalBG;
    public Image Image_EmptyBG;
    public Image Image_SelectBG;
    public Image Image_Icon;
    public Image Image_Mask;
    public Image Image_Frame;

    /// <summary>
    /// This is async void, so the icon is assigned only after the load callback. An id with no item
    /// data leaves the previous icon in place.
    /// </summary>
    public async void Fresh(int id, Transform pos)
    {
        TransPos = pos;
        _itemId = id;

        Image_Frame.gameObject.SetActive(false);

        var itemData = Singleton<ResManager>.Instance.ItemFactory.GetData(id);
        if (itemData != null)
        {
            Sprite sprite = null;
            await ResourceLibraryHelper.GetResLoad(itemData.Config.IconPathReference,
                o => { sprite = o; });
            Image_Icon.sprite = sprite;
        }
    }

    public void OnSelect()
    {
        ActiveDes(true);
    }

    public void OnDeselect()
    {
        ActiveDes(false);
    }

    public void OnPointEnter()
    {
        ActiveDes(true);
    }

    public void OnPointExit()
    {
        ActiveDes(false);
    }

    /// <summary>
    /// Any call with false closes the shared panel, whichever element opened it. With true, it
    /// builds a dynamic item from the factory entry for _itemId and opens the panel at TransPos,
    /// offset by 3 units on x with left-center alignment, so Fresh must have set TransPos first.
    /// </summary>
    public void ActiveDes(bool active)
    {
        if (!active)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            return;
        }

        var newDynamic = new MOD_Dynamic_Item();
        var dynamicData = Singleton<ResManager>.Instance.ItemFactory.Find(_itemId);
        newDynamic.Install(dynamicData);
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(newDynamic,
            TransPos.position, new Vector3(3, 0f, 0), ETipAlignmentType.LeftCenter, false);
    }

    /// <summary>
    /// Binds the slot images by path under Button_Click; a missing child makes GetComponent throw.
    /// </summary>
    public void Awake()
    {
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Image_NormalBG = gameObject.transform.Find("Button_Click/Image_NormalBG").GetComponent<Image>();
        Image_EmptyBG = gameObject.transform.Find("Button_Click/Image_EmptyBG").GetComponent<Image>();
        Image_SelectBG = gameObject.transform.Find("Button_Click/Image_SelectBG").GetComponent<Image>();
        Image_Icon = gameObject.transform.Find("Button_Click/Image_Icon").GetComponent<Image>();
        Image_Mask = gameObject.transform.Find("Button_Click/Image_Mask").GetComponent<Image>();
        Image_Frame = gameObject.transform.Find("Button_Click/Image_Frame").GetComponent<Image>();
    }
}
