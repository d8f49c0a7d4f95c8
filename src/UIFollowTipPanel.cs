/*
 * Shows a tooltip with a title and a description at a screen position, and closes it when the mask
 * is clicked. LateUpdate moves the content to the Follow object's position if one is set,
 * otherwise to FollowPos. ShowInfo clears Follow, so the tip stays at the position it was given.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[ResourceConfig("UI/Prefabs/UIFollowTipPanel/UIFollowTipPanel")]
[AsyncLoadEnable(false)]
public class UIFollowTipPanel : PrefabSingleton<UIFollowTipPanel>
{
     
    public GameObject  Follow  = null;
    /// <summary>
    /// Used as the anchor whenever Follow is null. It is set by ShowInfo and applied on every
    /// LateUpdate.
    /// </summary>
    public Vector3 FollowPos  = Vector3.zero;
    public FastPrefabPool Pool_Tip;
    public Animator Anim_Content;
    public Image Image_Mask;
    public RectTransform Rect_Content;
    public Text Text_Title;
    public RectTransform Rect_ShowInfo;
    public Text Text_Des;
    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);
        // Clicking the full-size mask closes the tip. The mask object is unregistered in
        // Uninitialize, so the two calls must use the same object.
        InputListenerManager.RegisterInputEvent(Image_Mask.gameObject, new InputCallback(){ClickCallBack = () =>
        {
            Close();
        }}, InputListenerManager.PriorityType.UITigger);
    }

    protected override void Uninitialize()
    {
        InputListenerManager.UnInputRegister(Image_Mask.gameObject);
    }

    public void ShowInfo(Vector3 pos,Vector2 pivot,string title,string des)
    {
        
        Follow = null;
        FollowPos = pos;
        Text_Title.text = title;
        Text_Des.text = des;
        // The pivot decides which point of the content sits on pos. For example, a pivot of (0,1)
        // puts the top-left corner of the box at pos.
        Rect_Content.pivot =  pivot;
        
        Rect_ShowInfo.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
    }

    public void Close()
    {
        Follow = null;
        Rect_ShowInfo.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(false);
    }
    /// <summary>
    /// This runs every frame, even while the content is hidden. Doing it in LateUpdate means a
    /// followed object that moved during Update is tracked in the same frame.
    /// </summary>
    public void LateUpdate()
    {
        if (Follow != null)
        {
            Rect_Content.position = Follow.transform.position;
        }
        else
        {
            Rect_Content.position = FollowPos;
        }
    }

    #region FuckYouUnity
    protected override void Awake()
    {
        // Each path must match the prefab hierarchy. Find returns null for a path that does not
        // exist, and calling GetComponent on that null throws.
        Pool_Tip = gameObject.transform.Find ("Pool_Tip").GetComponent <FastPrefabPool>();
        Anim_Content = gameObject.transform.Find ("Anim_Content").GetComponent <Animator>();
        Image_Mask = gameObject.transform.Find ("Anim_Content/Image_Mask").GetComponent <Image>();
        Rect_Content = gameObject.transform.Find ("Anim_Content/Rect_Content").GetComponent <RectTransform>();
        Text_Title = gameObject.transform.Find ("Anim_Content/Rect_Content/BG/Text_Title").GetComponent <Text>();
        Rect_ShowInfo = gameObject.transform.Find ("Anim_Content/Rect_Content/Rect_ShowInfo").GetComponent <RectTransform>();
        Text_Des = gameObject.transform.Find ("Anim_Content/Rect_Content/Rect_ShowInfo/Text_Des").GetComponent <Text>();
        base.Awake();
    }
    #endregion
}
