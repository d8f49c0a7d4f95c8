/*
 * Shows a modal list of backup entries and hands the chosen entry's DataPath to a caller-supplied
 * callback. Open recycles any earlier rows and builds one pooled element per entry. Each element
 * is wired to SetCurrentData and SetElementState. Open then polls IsOpen once per frame until
 * confirm or cancel clears it, and then closes the panel. Awake resolves every child component by
 * hierarchy path before the base Awake runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfigAttribute("UI/Prefabs/UIBackUpSelectPanel/UIBackUpSelectPanel", false)]
[AsyncLoadEnableAttribute(false)]public class UIBackUpSelectPanel : PrefabSingleton<UIBackUpSelectPanel>
{
	private BackUpPathData _curData;

	public List<UIBackUpSelectElement> Elements = new List<UIBackUpSelectElement>();

	private UnityEngine.Events.UnityAction<string> _confirmCallBack;

	public bool IsOpen;

	public FastPrefabPool Pool_Element;

	public Animator Anim_Content;

	public Button Button_Mask;

	public Transform Trans_Content;

	public LimitedButton LimitedButton_N;

	public Image Image_FrameN;

	public Text Text_No;

	public LimitedButton LimitedButton_Y;

	public Image Image_FrameY;

	public Text Text_Yes;

	protected override void Initialize()
	{
		// Removing listeners first keeps a repeated Initialize from stacking duplicate handlers on
		// the same button.
		LimitedButton_Y.onClick.RemoveAllListeners();
		LimitedButton_Y.onClick.AddListener(delegate
		{
			OnConfirmClick();
		});
		LimitedButton_N.onClick.RemoveAllListeners();
		LimitedButton_N.onClick.AddListener(delegate
		{
			OnCancelClick();
		});
	}

	protected override void Uninitialize()
	{
	}

	public void OnKeyDownEscape()
	{
	}

	public async Task Open(List<BackUpPathData> list, UnityAction<string> callBack)
	{
		// This runs even when the panel is already open, so existing rows are recycled and the
		// selection is reset, and then the call returns without repopulating.
		Clear();
		if (!IsOpen)
		{
			IsOpen = true;
			Anim_Content.gameObject.SetActive(value: true);
			UIRoot.Instance.AddOpenPanel(base.gameObject);
			_confirmCallBack = callBack;
			for (int i = 0; i < list.Count; i++)
			{
				BackUpPathData data = list[i];
				UIBackUpSelectElement headDynamic = Pool_Element.Alloc<UIBackUpSelectElement>();
				headDynamic.Fresh(data, SetCurrentData, SetElementState);
				Elements.Add(headDynamic);
			}
			// The returned Task completes only after confirm or cancel sets IsOpen to false,
			// checked once per frame.
			while (IsOpen)
			{
				await new WaitForEndOfFrame();
			}
			Close();
		}
	}

	public void Close()
	{
		IsOpen = false;
		Anim_Content.gameObject.SetActive(value: false);
		UIRoot.Instance.RemoveClosePanel(base.gameObject);
	}

	public void Clear()
	{
		Elements.ForEach(delegate(UIBackUpSelectElement o)
		{
			Pool_Element.Recycle(o.transform);
		});
		Elements.Clear();
		_curData = null;
	}

	public async void OnConfirmClick()
	{
		AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
		// With no row selected, confirm only plays the sound and the panel stays open.
		if (_curData != null)
		{
			IsOpen = false;
			await new WaitForEndOfFrame();
			// The callback receives the selected entry's DataPath after one frame; cancel never
			// invokes it.
			_confirmCallBack?.Invoke(_curData.DataPath);
		}
	}

	public void OnCancelClick()
	{
		AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
		IsOpen = false;
	}

	public void SetCurrentData(BackUpPathData data)
	{
		_curData = data;
	}

	public void SetElementState(UIBackUpSelectElement targetElement)
	{
		// Only the clicked element gets SetState(true) and every other element gets false, which
		// keeps one row selected.
		for (int i = 0; i < Elements.Count; i++)
		{
			UIBackUpSelectElement uIBackUpSelectElement = Elements[i];
			uIBackUpSelectElement.SetState(uIBackUpSelectElement == targetElement);
		}
	}

	protected override void Awake()
	{
		// Each lookup depends on the prefab's child paths: a renamed child makes Find return null
		// and GetComponent throw.
		Pool_Element = base.gameObject.transform.Find("Pool_Element").GetComponent<FastPrefabPool>();
		Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
		Button_Mask = base.gameObject.transform.Find("Anim_Content/Button_Mask").GetComponent<Button>();
		Trans_Content = base.gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
		LimitedButton_N = base.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_N").GetComponent<LimitedButton>();
		Image_FrameN = base.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_N/Image_FrameN").GetComponent<Image>();
		Text_No = base.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_N/Text_No").GetComponent<Text>();
		LimitedButton_Y = base.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_Y").GetComponent<LimitedButton>();
		Image_FrameY = base.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_Y/Image_FrameY").GetComponent<Image>();
		Text_Yes = base.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_Y/Text_Yes").GetComponent<Text>();
		base.Awake();
	}
}
