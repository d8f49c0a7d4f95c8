/*
 * Shows and hides a full-screen transition layer whose animation is driven by AnimScript. Open and
 * SetOpen both activate Trans_Content: Open plays the curve forward and awaits it, while SetOpen
 * only turns on the mask. Close plays the curve backward when isAwait is true and then hides the
 * content. _isRunAsync is set only during that awaited close animation, and while it is set
 * SetOpen, Open and Close all return immediately. LeaveRoom and EnterRoom map room transitions
 * onto Open and Close.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/Common/UISwitchPanel", false)]
[AsyncLoadEnable(false)]
public class UISwitchPanel : PrefabSingleton<UISwitchPanel>
{

    public GameObject Content;

    public UIAnim_SwitchAnim AnimScript;

    public bool IsOpen;

    private bool _isRunAsync;

    /// <summary>
    /// True from the start of Close until the content is hidden; with isAwait false it is reset
    /// within the same call.
    /// </summary>
    public bool IsClosing;

    #region Prefab Obj

    public Transform Trans_Content;

    public Transform Trans_List_01;

    public Transform Trans_List_02;

    public Transform Trans_List_03;

    public Transform Trans_List_04;

    public Transform Trans_List_05;

    public Transform Trans_List_06;

    public Transform Trans_List_07;

    public Transform Trans_List_08;

    public Transform Trans_List_09;

    public Transform Trans_List_10;

    public Transform Trans_List_11;

    public Transform Trans_List_12;

    public Transform Trans_List_13;

    public Transform Trans_List_14;

    public Transform Trans_List_15;

    #endregion

    protected override void Initialize()
    {
        // Content starts hidden until SetOpen or Open turns it on.
        Trans_Content.gameObject.SetActive(false);
    }

    public void SetOpen()
    {
        if (_isRunAsync)
        {
            return;
        }

        IsOpen = true;
        Trans_Content.gameObject.SetActive(true);

        // Shows the layer in its covered state at once, with no curve played.
        AnimScript.SetMask(true);
    }

    public async Task Open()
    {
        if (_isRunAsync)
        {
            return;
        }

        IsOpen = true;
        Trans_Content.gameObject.SetActive(true);

        await AnimScript.PlayCurve(true);
    }

    /// <summary>
    /// Declared async void, so callers cannot await the reverse curve and get no signal when it
    /// ends.
    /// </summary>
    public async void Close(bool isAwait = true)
    {
        if (_isRunAsync)
        {
            return;
        }

        IsClosing = true;

        if (isAwait)
        {
            // A call that arrives during the reverse curve is dropped, not queued; when isAwait is
            // false this flag is never set and the content hides at once.
            _isRunAsync = true;
            await AnimScript.PlayCurve(false);
            _isRunAsync = false;
        }

        IsOpen = false;
        IsClosing = false;

        Trans_Content.gameObject.SetActive(false);
    }

    public async Task LeaveRoom()
    {
        // Awaitable, so a caller can wait for the screen to be covered before changing rooms.
        await Open();
    }

    public void EnterRoom()
    {
        // Returns before the close animation finishes, since Close cannot be awaited.
        Close();
    }

    protected override void Awake()
    {
    	// Child paths are fixed; a renamed child makes Find return null and the GetComponent call
    	// throw.
    	Trans_Content = gameObject.transform.Find("Trans_Content").GetComponent<Transform>();
    	Trans_List_01 = gameObject.transform.Find("Trans_Content/Trans_List_01").GetComponent<Transform>();
    	Trans_List_02 = gameObject.transform.Find("Trans_Content/Trans_List_02").GetComponent<Transform>();
    	Trans_List_03 = gameObject.transform.Find("Trans_Content/Trans_List_03").GetComponent<Transform>();
    	Trans_List_04 = gameObject.transform.Find("Trans_Content/Trans_List_04").GetComponent<Transform>();
    	Trans_List_05 = gameObject.transform.Find("Trans_Content/Trans_List_05").GetComponent<Transform>();
    	Trans_List_06 = gameObject.transform.Find("Trans_Content/Trans_List_06").GetComponent<Transform>();
    	Trans_List_07 = gameObject.transform.Find("Trans_Content/Trans_List_07").GetComponent<Transform>();
    	Trans_List_08 = gameObject.transform.Find("Trans_Content/Trans_List_08").GetComponent<Transform>();
    	Trans_List_09 = gameObject.transform.Find("Trans_Content/Trans_List_09").GetComponent<Transform>();
    	Trans_List_10 = gameObject.transform.Find("Trans_Content/Trans_List_10").GetComponent<Transform>();
    	Trans_List_11 = gameObject.transform.Find("Trans_Content/Trans_List_11").GetComponent<Transform>();
    	Trans_List_12 = gameObject.transform.Find("Trans_Content/Trans_List_12").GetComponent<Transform>();
    	Trans_List_13 = gameObject.transform.Find("Trans_Content/Trans_List_13").GetComponent<Transform>();
    	Trans_List_14 = gameObject.transform.Find("Trans_Content/Trans_List_14").GetComponent<Transform>();
    	Trans_List_15 = gameObject.transform.Find("Trans_Content/Trans_List_15").GetComponent<Transform>();
        base.Awake();
    }
}
