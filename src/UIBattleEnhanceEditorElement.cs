/*
 * Shows one battle-enhance entry as a list row. Fresh takes a wrapper, shows its id and two effect
 * descriptions, and wires the Editor, Delete and Import buttons to the wrapper's matching methods.
 * The mode decides which of those buttons can be pressed. Awake finds the child Text and Button
 * components by path, so it has to have run before Fresh uses them.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 战斗强化标题类组件
/// </summary>
public class UIBattleEnhanceEditorElement : MonoBehaviour
{
	/// <summary>
	/// Set by Fresh. The button handlers read this field when clicked, so they act on the wrapper
	/// from the latest Fresh.
	/// </summary>
	public VE_BattleEnhanceWrapper Wrapper;

	public void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
	{
		Wrapper = wrapper as VE_BattleEnhanceWrapper;
		Text_Id.text = Wrapper.Id.ToString();
		Text_BaseEffectDes.text = Wrapper.BaseEffectDes;
		Text_EnhanceEffectDes.text = Wrapper.EnhanceEffectDes;

		// Each Fresh removes earlier listeners first, so a reused row doesn't also run handlers,
		// or the caller's action, from a previous refresh.
		Button_Editor.onClick.RemoveAllListeners();
		Button_Editor.onClick.AddListener(()=> { OnClickEditor(); });
		Button_Del.onClick.RemoveAllListeners();
		// Delete calls the wrapper's Delete first and then the caller's action, which may be null.
		Button_Del.onClick.AddListener(()=> { OnClickRemove(); action?.Invoke(); });
		Button_Import.onClick.RemoveAllListeners();
		Button_Import.onClick.AddListener(()=> { OnClickImport(); });
		// BuiltIn entries can only be imported. In any other mode Edit and Delete are enabled and
		// Import is disabled.
		Button_Del.interactable = mode != ECreatorMode.BuiltIn;
		Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
		Button_Import.interactable = mode == ECreatorMode.BuiltIn;
	}

	void OnClickEditor()
	{
		Wrapper.Editor();
	}

	void OnClickRemove()
	{
		Wrapper.Delete();
	}

	void OnClickImport()
	{
		Wrapper.Import();
	}


	#region 初始化
	public void Awake()
	{
		this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>() ;
		this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>() ;
		this.Text_BaseEffect = this.gameObject.transform.Find("Trans_Left/Text_BaseEffect").GetComponent<Text>() ;
		this.Text_BaseEffectDes = this.gameObject.transform.Find("Trans_Left/Text_BaseEffectDes").GetComponent<Text>() ;
		this.Text_EnhanceEffect = this.gameObject.transform.Find("Trans_Left/Text_EnhanceEffect").GetComponent<Text>() ;
		this.Text_EnhanceEffectDes = this.gameObject.transform.Find("Trans_Left/Text_EnhanceEffectDes").GetComponent<Text>() ;
		this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>() ;
		this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>() ;
		this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>() ;
		this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>() ;
	}

	public Transform Trans_Left;

	public Text Text_Id;

	public Text Text_BaseEffect;

	public Text Text_BaseEffectDes;

	public Text Text_EnhanceEffect;

	public Text Text_EnhanceEffectDes;

	public Transform Trans_Right;

	public Button Button_Import;

	public Button Button_Editor;

	public Button Button_Del;

	#endregion

}
