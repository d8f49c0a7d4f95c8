/*
 * Shows a pooled popup list of selection elements positioned beside a given point. Open fills the
 * list, registers the panel with UIRoot, subscribes a touch handler and fires SubMenuOpen. Close
 * undoes each of these at the end of the frame and runs the callback passed to Open. A touch
 * outside the element root or the escape key closes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityWeld.Binding;

[ResourceConfig("UI/Prefabs/UIItemProcessPanel/UIItemProcessTypeMenuPanel/UIItemProcessTypeMenuPanel", false)]
[AsyncLoadEnable(false)]
public class UIItemProcessTypeMenuPanel:PrefabSingleton<UIItemProcessTypeMenuPanel>
{
	public FastPrefabPool Pool_SelectionElement;
	public Animator Anim_Content;
	public Transform Trans_Content;
	public Transform Trans_ElementRoot;
	public bool IsOpen;
	private UnityAction _closeAction;
	private bool _closing;
	private List<UIItemProcessTypeMenuElement> _selectionElements = new List<UIItemProcessTypeMenuElement>();

	protected override void Awake()
	{
		// Children are found by fixed hierarchy paths before base.Awake runs. If a path is renamed
		// in the prefab, Transform.Find returns null and the GetComponent call on it throws.
		Pool_SelectionElement = gameObject.transform.Find("Pool_SelectionElement").GetComponent<FastPrefabPool>();
		Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
		Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
		Trans_ElementRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ElementRoot").GetComponent<Transform>();
		base.Awake();
	}

	protected override void Initialize()
	{
		if (_selectionElements == null) _selectionElements = new List<UIItemProcessTypeMenuElement>();
	}
	public void OnTouchDown()
	{
		// Closes only when the panel is open and the element root is not among the objects the
		// input manager reports as selected.
		var obj = MonoSingleton<InputListenerManager>.Instance.GetCurSelectObject().Find(o =>
		{
			return o == Trans_ElementRoot.gameObject;
		});
		if (IsOpen && obj == null) Close();
	}
	protected override void Uninitialize()
	{
		_ClearSelectionElements();
	}

	private void _ClearSelectionElements()
	{
		if (_selectionElements!=null&&_selectionElements.Count>0)
		{
			_selectionElements.ForEach(o =>
			{
				o.Reset();
				Pool_SelectionElement.Recycle(o.transform);
			});
			_selectionElements.Clear();
		}
	}

	public void OnKeyDownEscape()
	{
		Close();	
	}
	public void Open(List<SubMenuSelectionViewData> elements, Vector3 offset, ETipAlignmentType alignmentType = ETipAlignmentType.RightBottom, bool select = true, UnityAction close = null)
	{
		// A second Open while the panel is open is ignored, so Close must finish before new
		// elements can be shown.
		if (IsOpen||elements==null)
		{
			return;
		}
		_ClearSelectionElements();
		PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
		IsOpen = true;
		Anim_Content.gameObject.SetActive(true);
		for (int i = 0;i < elements.Count;i++)
		{
			var element = Pool_SelectionElement.Alloc<UIItemProcessTypeMenuElement>(null);
			element.SetElement(elements[i]);
			_selectionElements.Add(element);
		}
		if (_selectionElements.Count>0)
		{
			// The last element's separator line is hidden, as nothing follows it.
			_selectionElements[_selectionElements.Count -1].Image_Line.gameObject.SetActive(false);
		}
		FreshPos(offset, alignmentType);
		if(select && _selectionElements.Count>0) _selectionElements[0].SetButtonSelect();
		_closeAction = close;
		InputListenerManager.RegisterTouchDownEvent(OnTouchDown);
		Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.SubMenuOpen);
	}


	public async  void Close()
	{
		if (IsOpen && !_closing)
		{
			// _closing stops a second call during the one-frame wait from scheduling another
			// teardown. The callback is cleared after running, so it fires once per Open.
			_closing = true;
			await new WaitForEndOfFrame();
			_closing = false;
			IsOpen = false;
			PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
			Anim_Content.gameObject.SetActive(false);
			_ClearSelectionElements();
			InputListenerManager.UnRegisterTouchDownEvent(OnTouchDown);
			Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.SubMenuClose);
			_closeAction?.Invoke();
			_closeAction = null;
		}

		
	}

	public void FreshPos(Vector3 pos, ETipAlignmentType alignmentType)
	{
		Trans_Content.position = pos;
		// Layouts are rebuilt first so sizeDelta reflects the current elements. For example, a
		// size of 200 by 100 with RightBottom shifts the content 100 right and 50 down.
		LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_Content as RectTransform);
		
		LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ElementRoot.GetComponent<RectTransform>());
		var size = Trans_ElementRoot.GetComponent<RectTransform>().sizeDelta;
		
		//根据对齐方式
		var mvPos = Vector2.zero;
		switch (alignmentType)
		{
			case ETipAlignmentType.LeftCenter:
				mvPos.x = size.x * 0.5f * -1;
				break;
			case ETipAlignmentType.LeftTop:
				mvPos.x = size.x * 0.5f * -1;
				mvPos.y = size.y * 0.5f;
				break;
			case ETipAlignmentType.LeftBottom:
				mvPos.x = size.x * 0.5f * -1;
				mvPos.y = size.y * 0.5f * -1;
				break;
			case ETipAlignmentType.RightCenter:
				mvPos.x = size.x * 0.5f;
				break;
			case ETipAlignmentType.RightTop:
				mvPos.x = size.x * 0.5f;
				mvPos.y = size.y * 0.5f;
				break;
			case ETipAlignmentType.RightBottom:
				mvPos.x = size.x * 0.5f;
				mvPos.y = size.y * 0.5f * -1;
				break;
			case ETipAlignmentType.TopCenter:
				mvPos.y = size.y * 0.5f;
				break;
			case ETipAlignmentType.BottomCenter:
				mvPos.y = size.y * 0.5f * -1;
				break;
			case ETipAlignmentType.Center:
				break;
		}
		// Adding the negated z sets local z to zero, while x and y move by the offset.
		Trans_Content.localPosition += new Vector3(mvPos.x, mvPos.y,Trans_Content.localPosition.z * -1);
	}

	public void OnSelectElement(UIItemProcessTypeMenuElement element)
	{
		// Plays the selected animation only for the given element and the unselected one for all
		// others.
		for (int i = 0;i < _selectionElements.Count;i++)
		{
			_selectionElements[i].PlaySelectAnim(_selectionElements[i] == element);
		}
	}
}
