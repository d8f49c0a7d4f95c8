/*
 * Drives one item slot in a clear screen: Fresh or FreshIcon sets the id and loads the item icon,
 * PlayAnim reveals the point counter and reports back after a short delay, and SetSelected toggles
 * the frame and the shared detailed tip panel for the stored Id. Id is shared state read later by
 * _GetName, so a refresh must come before selection.
 */
using System;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UIMythicalItemClearElement : MonoBehaviour
{
    /// <summary>
    /// Item id shown; 0 means no item, and _GetName then skips the lookup.
    /// </summary>
    public int Id;
    private UnityAction<int> _action;

    // -------------------------------------------
    public Image Image_Icon;

    public Button Button_Click;

    public Animator Anim_Num;

    public Text Text_Point;

    public Image Image_Frame;
    // -------------------------------------------

    /*"生成代码请勿修改_Start_Components"*/
    /*"生成代码请勿修改_End_Components"*/

    // -------------------------------------------
    
    // -------------------------------------------
    public void Awake()
    {
        /*"生成代码请勿修改_Start_Init components"*/
        Image_Icon = gameObject.transform.Find("Image_Icon").GetComponent<Image>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Anim_Num = gameObject.transform.Find("Anim_Num").GetComponent<Animator>();
        Text_Point = gameObject.transform.Find("Anim_Num/Text_Point").GetComponent<Text>();
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        /*"生成代码请勿修改_End_Init Components"*/
    }
}

public partial class UIMythicalItemClearElement
{
	/// <summary>
	/// Id is stored even when the item is not found, which leaves the icon disabled; the point text
	/// is enabled only when add is true and always reads 1000.
	/// </summary>
	public async void Fresh(int id, bool add=true)
	{
		ActiveFrame(false);
		ActivePoint(false);
		Id = id;
		Sprite sprite = null;
		ItemData data = ResManager.Instance.ItemFactory.Find(id);
		if (data != null)
		{
			await ResourceLibraryHelper.GetResLoad(data.IconPathReference,(o) =>
            {
                sprite = o;
            });
		}

		
		Image_Icon.enabled = sprite != null;
		Image_Icon.sprite = sprite;
		
		Text_Point.gameObject.SetActive(add);
		Text_Point.text = 1000.ToString();
	}

	/// <summary>
	/// Unlike Fresh, an unknown id returns early with Id unchanged, and the point text is cleared
	/// without changing its visibility.
	/// </summary>
	public async void FreshIcon(int id)
	{
		ActiveFrame(false);
		ItemData data = ResManager.Instance.ItemFactory.Find(id);
		if (data==null)
		{
            return;
		}
		Id = id;
		Sprite loadSpr = null;
		await ResourceLibraryHelper.GetResLoad(data.IconPathReference,(o) =>
            {
                loadSpr = o;
            });

		Image_Icon.enabled = loadSpr != null;
		Image_Icon.sprite = loadSpr;

        Text_Point.text = "";
    }

	public async Task PlayAnim(UnityAction<int> action)
	{
		ActivePoint(true);
		float time = 0;
		// Accumulates frame time until about 0.7 s have passed, resuming once per frame.
		while (time < 0.7f)
		{
			time += Time.deltaTime;
			await new WaitForEndOfFrame();
		}

		_action = action;
		// The callback receives 1; it is kept in _action and not cleared afterwards.
		_action?.Invoke(1);
	}

	public void ActivePoint(bool active)
	{
		Anim_Num.gameObject.SetActive(active);
	}

	public void SetSelected(bool acitve)
	{
		ActiveFrame(acitve);
		if (!acitve)
		{
			PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
			return;
		}
		// The tip opens 30 units right and 15 up from this element's world position, and only when
		// the item name has text.
		Vector3 showPos = new Vector3(transform.position.x + 30f, transform.position.y + 15f, transform.position.z);
		LocalizationKeyData keyData = _GetName();
		if (!String.IsNullOrEmpty(keyData.InputText))
		{
			PrefabSingleton<UIDetailedTipPanel>.Instance.Open(keyData, showPos, null, ETipAlignmentType.Center);
		}
		
	}

	public void ActiveFrame(bool active)
	{
		Image_Frame.gameObject.SetActive(active);
	}

	private LocalizationKeyData _GetName()
	{
		LocalizationKeyData a = new LocalizationKeyData();

		if (Id!=0)
		{
			a = ResManager.Instance.ItemFactory.Find(Id).ItemName;
		}
		return a;
	}
}
