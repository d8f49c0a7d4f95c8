/*
 * Shows a detailed tooltip for a buff icon while the pointer is over it and closes the tooltip on
 * exit. Start registers those callbacks with the input listener and OnDestroy removes them. The
 * tooltip's title and description come from _nowShowData, and Awake binds Image_Icon before Start
 * uses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuffIconElement : MonoBehaviour
{
    private BuffData _nowShowData;
    
    public Image     Image_Icon;
    private void Start()
    {
        InputListenerManager.RegisterSelectEvent(Image_Icon.gameObject, new InputCallback()
        {
            PointEnterCallBack = (() =>
            {
                var uiMapPanel = PrefabSingleton<UIMapPanel>.Instance;
                // The tip panel is closed instead of opened when the map panel refuses tips or no
                // buff data is held.
                if (!uiMapPanel.CheckShowTipsInfo())
                {
                    var panel = PrefabSingleton<UIDetailedTipPanel>.Instance;
                    panel.Close();
                    return;
                }
                if (_nowShowData == null)
                {
                    var panel = PrefabSingleton<UIDetailedTipPanel>.Instance;
                    panel.Close();
                    return;
                }

                var titleLocalization = _nowShowData.NameKeyData;
                var describeLocalization = _nowShowData.Description;
                // Anchors the tip 5 units below the element, aligned at its bottom centre.
                Vector3 curPos = new Vector3(transform.position.x, transform.position.y - 5, transform.position.z);
                 var tipPanel = PrefabSingleton<UIDetailedTipPanel>.Instance;
                 tipPanel.Open(describeLocalization, curPos , titleLocalization, ETipAlignmentType.BottomCenter);
            }),
            PointExitCallBack = (() =>
            {
                var panel = PrefabSingleton<UIDetailedTipPanel>.Instance;
                panel.Close();
            })
        }, InputListenerManager.PriorityType.UITigger);
    }
    private void OnDestroy()
    {
        InputListenerManager.UnSelectRegister(Image_Icon.gameObject);
    }

    public void LateUpdate()
    {
    }
    
    public void Awake()
    {
        Image_Icon = gameObject.transform.Find("Image_Icon").GetComponent<Image>();
    }
}
