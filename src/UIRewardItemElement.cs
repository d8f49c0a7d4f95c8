/*
 * Shows one reward item as a clickable icon and label and reports clicks through ClickCallback
 * after the button sound. Awake binds the widgets by path before Start wires the button.
 */
using System;
using Cysharp.Threading.Tasks;
using GamePlayEvent;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardItemElement : MonoBehaviour
{
    public RewardData Data;

    public Action<UIRewardItemElement> ClickCallback;
    public Button Button_Click;
    public Image Image_Icon;
    public Text Text_Content;

    // Start is called before the first frame update
    private void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            //点击音
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            ClickCallback?.Invoke(this);
        });
    }

    /// <summary>
    /// Rewards without an item are ignored and leave Data unchanged. As an async void method, the
    /// call returns at the await, and the icon, size and label are set only after the sprite load
    /// finishes. A count above zero is appended, so a count of 3 adds " x3" to the name.
    /// </summary>
    public async void FreshData(RewardData data)
    {
        if (data.Item == null)
            return;
        Data = data;
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(data.Item.Config.IconPathReference, (o) => { loadSpr = o; });
        Image_Icon.sprite = loadSpr;
        GameHelper.AdjustImage(Image_Icon, new Vector2(18, 18));
        Text_Content.text = data.Item.Name;
        if (data.Count > 0)
            Text_Content.text += " x" + data.Count;
    }

    public void Awake()
    {
        Button_Click = (UnityEngine.UI.Button)this.gameObject.transform.Find("Button_Click")
            .GetComponent<UnityEngine.UI.Button>();
        Image_Icon = (UnityEngine.UI.Image)this.gameObject.transform.Find("Button_Click/Image_Icon")
            .GetComponent<UnityEngine.UI.Image>();
        Text_Content = (UnityEngine.UI.Text)this.gameObject.transform.Find("Button_Click/Text_Content")
            .GetComponent<UnityEngine.UI.Text>();
    }
}
