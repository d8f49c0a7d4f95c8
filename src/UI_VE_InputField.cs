/*
 * A labelled text field that edits one value in one of three ways: a plain string handed to a
 * caller's callback, a field reached by reflection through TypeDrawElementData, or a container
 * element identified by its index. For reflected fields and container elements, the value type
 * decides how the current value is read and which characters the field accepts. Edits are taken on
 * onEndEdit, so they are applied once per finished edit rather than on every keystroke. Clear
 * drops the container callback before the element goes back to its pool.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 输入框，可以用于数字，可用于字符串
/// </summary>
public class UI_VE_InputField : MonoBehaviour, I_VEComponent
{
	#region 数据

	public TypeDrawElementData TypeDrawData;

	public EFieldValueType FieldValueType;

	#endregion

	#region ContainerValue
	public int ContainerIndex;

	//Container变化
	public UnityAction<int, string> OnContainerChange;

	#endregion

	#region 刷新



	/// <summary>
	/// 字符串类刷新
	/// </summary>
	/// <param name="value"></param>
	public void Fresh(string value, UnityAction<string> onValueChange)
	{
		// The label is fixed text and the content type is left as it was. The caller's callback
		// receives the final text.
		Text_Name.text = "名称";
		InputField_Content.text = value;
		InputField_Content.onEndEdit.RemoveAllListeners();
		InputField_Content.onEndEdit.AddListener(onValueChange);
	}

	/// <summary>
	/// 传入的数据为正常数据
	/// </summary>
	/// <param name="tarData"></param>
	public void Fresh(TypeDrawElementData tarData, EFieldValueType valueType)
	{
		// Resetting the container fields means an element that was used for a container entry
		// before no longer holds that callback.
		OnContainerChange = null;
		ContainerIndex = 0;
		TypeDrawData = tarData;
		FieldValueType = valueType;
		Text_Name.text = Mod_TypeReflectionManager.GetLabName(TypeDrawData.FieldInfo);
		InputField_Content.onEndEdit.RemoveAllListeners();
		// Value types other than the four cases leave the previous text and content type in place.
		// The listener is still attached below.
		switch (FieldValueType)
		{
			case EFieldValueType.Int:
				InputField_Content.text = Mod_TypeReflectionManager.GetIntReflectValue(TypeDrawData).ToString();
				InputField_Content.contentType = InputField.ContentType.IntegerNumber;
				break;
			case EFieldValueType.UInt:
				InputField_Content.text = Mod_TypeReflectionManager.GetUIntReflectValue(TypeDrawData).ToString();
				InputField_Content.contentType = InputField.ContentType.IntegerNumber;
				break;
			case EFieldValueType.Float:
				InputField_Content.text = Mod_TypeReflectionManager.GetFloatReflectValue(TypeDrawData).ToString();
				InputField_Content.contentType = InputField.ContentType.DecimalNumber;
				break;
			case EFieldValueType.String:
				InputField_Content.text = Mod_TypeReflectionManager.GetStringRefelctValue(TypeDrawData);
				InputField_Content.contentType = InputField.ContentType.Standard;
				break;
		}
		// When editing ends, SetReflectTypeValue writes the text back to the field using the value
		// type kept here.
		InputField_Content.onEndEdit.AddListener(OnChangeValue);
		
	}

	/// <summary>
	/// 传入的数据在容器内
	/// </summary>
	/// <param name="tarObj"></param>
	public void Fresh(int index, object tarObj, EFieldValueType valueType, UnityAction<int, string> onChange)
	{
		OnContainerChange = null;
		ContainerIndex = 0;
		ContainerIndex = index;
		Text_Name.text = ContainerIndex.ToString();
		switch (valueType)
		{
			case EFieldValueType.Int:
				InputField_Content.text = Mod_TypeReflectionManager.ObjectRangeInt(tarObj).ToString();
				InputField_Content.contentType = InputField.ContentType.IntegerNumber;
				break;
			case EFieldValueType.UInt:
				InputField_Content.text = Mod_TypeReflectionManager.ObjectRangeUInt( tarObj).ToString();
				InputField_Content.contentType = InputField.ContentType.IntegerNumber;
				break;
			case EFieldValueType.Float:
				InputField_Content.text = Mod_TypeReflectionManager.ObjectToFloat( tarObj).ToString();
				InputField_Content.contentType = InputField.ContentType.DecimalNumber;
				break;
			case EFieldValueType.String:
				if (tarObj == null)
				{
					InputField_Content.text = string.Empty;
				} else
				{
					InputField_Content.text = tarObj.ToString();
				}
				InputField_Content.contentType = InputField.ContentType.Standard;
				break;
		}
		InputField_Content.onEndEdit.RemoveAllListeners();
		InputField_Content.onEndEdit.AddListener(OnChangeContainerValue);
		// The callback is stored last. OnChangeContainerValue passes it the index from this Fresh
		// and the finished text.
		OnContainerChange = onChange;
	}

	public void OnChangeValue( string inputValue)
	{
		Mod_TypeReflectionManager.SetReflectTypeValue(TypeDrawData, FieldValueType, inputValue);
	}
	public void OnChangeContainerValue( string inputValue)
	{
		OnContainerChange(ContainerIndex, inputValue);
	}

	#endregion

	/// <summary>
	/// 回收
	/// </summary>
	public void Clear()
	{
		// Cleared before recycling so a pooled element keeps no callback into its previous
		// container.
		OnContainerChange = null;
		ContainerIndex = 0;

		//Singleton回收
		PrefabSingleton<UIVisualElementPool>.Instance.Pool_InputField.Recycle(transform);

	
	}

	public Transform GetEleTrs()
	{
		return this.transform;
	}

	#region 初始化
	public void Awake()
	{
		this.Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>() ;
		this.InputField_Content = this.gameObject.transform.Find("InputField_Content").GetComponent<InputField>() ;
		this.Trans_DelTrs = this.gameObject.transform.Find("Trans_DelTrs").GetComponent<Transform>();
		this.Button_DelBtn = this.gameObject.transform.Find("Trans_DelTrs/Button_DelBtn").GetComponent<Button>() ;
	}

	public Text Text_Name;

	public InputField InputField_Content;

	/// <summary>
	/// 容器集合的删除按钮
	/// </summary>
	public Transform Trans_DelTrs;
	/// <summary>
	/// 删除按钮
	/// </summary>
	public Button Button_DelBtn;
	#endregion

}
