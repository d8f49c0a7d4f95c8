/*
 * Plays a transition overlay: OpenLoading activates the content, plays Show and waits 0.833
 * seconds, while CloseLoading plays Hide, waits the same time, then deactivates the content.
 * Callers that await either call resume once that time has passed.
 */
using System.Threading.Tasks;
using UnityEngine;


[ResourceConfig("UI/Prefabs/UILoadingPanel/UILoadingPanel")]
public class UILoadingPanel : PrefabSingleton<UILoadingPanel>
{

    #region 成员变量

    public bool IsOpen = false;

    private bool _isShowLogo = false;
    private float _cacheTime = 0;

    #endregion

    #region 脚本工具生成的代码

    public Animator Anim_Content;

    protected override void Awake()
    {
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        base.Awake();
    }

    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Initialize()
    {
        // The overlay stays hidden until OpenLoading is called.
        Anim_Content.gameObject.SetActive(false);
    }

    //打开过场面板
    public async Task OpenLoading()
    {
        Anim_Content.gameObject.SetActive(true);
        Anim_Content.Play("Show");
        IsOpen = true;
        await new WaitForSeconds(0.833f);
    }
    //关闭过场面板
    public async Task CloseLoading()
    {

        Anim_Content.Play("Hide");
        // IsOpen drops as soon as Hide starts, before the content is deactivated.
        IsOpen = false;
        await new WaitForSeconds(0.833f);
        // Deactivating only after the wait lets the Hide animation play out first.
        Anim_Content.gameObject.SetActive(false);
    }
}
