/*
 * A tag label that follows a scene object on screen. Fresh stores the target data, the scene
 * camera and a reference rect. Each frame, Update then projects the target's world position
 * through the scene camera and maps it into the rect's local space using the editor UI camera.
 * Clicking passes the target object to the data's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UISceneTagTipElement : MonoBehaviour
{
    #region 组件

    public SceneTipData EleTipData;
    public Camera SceneCamera;
    public Transform ParentTrs;
    #endregion


    public UnityEngine.UI.Image Image_LightIcon;
    public UnityEngine.UI.Text Text_TagInfo;
    public UnityEngine.UI.Button Button_TagBtn;

    public void Fresh(SceneTipData tipData, Transform parentTrs, Camera sceneCamera)
    {
        EleTipData = tipData;
        SceneCamera = sceneCamera;
        ParentTrs = parentTrs;

        Text_TagInfo.text = tipData.TipName;
        Button_TagBtn.onClick.RemoveAllListeners();
        Button_TagBtn.onClick.AddListener(OnClickTagBtn);
    }

    public void OnClickTagBtn()
    {
        if(EleTipData == null)
        {
            return;
        }
        // A missing callback makes the click a no-op.
        if(EleTipData.CallBack != null)
        {
            EleTipData.CallBack(EleTipData.TarTipObj);
        }
    }

    private void Update()
    {
        // Skips tracking until Fresh has supplied a camera and a target. It also stops once the
        // target object is destroyed, because Unity's null comparison treats destroyed objects as
        // null.
        if(EleTipData == null || SceneCamera == null || EleTipData.TarTipObj == null)
        {
            return;
        }
        Vector2 tmpScreenPos = Vector2.zero;
        tmpScreenPos = RectTransformUtility.WorldToScreenPoint(SceneCamera, EleTipData.TarTipObj.transform.position);
        Vector2 localPos = Vector2.zero;
        // The point is in ParentTrs's local space, so assigning it to localPosition only lines up
        // when this element's own parent is ParentTrs.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ParentTrs as RectTransform,
            tmpScreenPos, CreatorProjectManager.Instance.Editor.UICamera, out localPos);
        transform.localPosition = localPos;
    }

    #region 生命周期

    public void Awake()
    {
        Image_LightIcon = gameObject.transform.Find("Image_LightIcon").GetComponent<UnityEngine.UI.Image>();
        Text_TagInfo = gameObject.transform.Find("Text_TagInfo").GetComponent<UnityEngine.UI.Text>();
        Button_TagBtn = gameObject.transform.Find("Button_TagBtn").GetComponent<UnityEngine.UI.Button>();
    }

    #endregion
}
