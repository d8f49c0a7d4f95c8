using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_VE_Switch : MonoBehaviour, I_VEComponent
{
	#region 数据

	public TypeDrawElementData ElementData;

	public EFieldValueType ValueType;

	#endregion

	#region 刷新

	/// <summary>
	/// Binds directly to a key and callback without reflection, for values that are not object
	/// fields.
	/// </summary>
	public void BindData( string key, bool value, UnityAction<bool> onValueChange)
	{
		Text_Name.text = key;
		Switch_Content.OnValueChanged.RemoveAllListeners();
		Switch_Content.IsOn = value;
		Switch_Content.OnValueChanged.AddListener(onValueChange);
	}

	/// <summary>
	/// 刷新开关
	/// </summary>
	public void Fresh( TypeDrawElementData data, EFieldValueType valueType)
	{
		ElementData = data;
		ValueType = valueType;
		Text_Name.text = Mod_TypeReflectionManager.GetLabName(ElementData.FieldInfo);
		var curValue = ElementData.FieldInfo.GetValue(ElementData.ParentValue);
		bool isOn = false;

		//空值或者是0，都代表false
		if (curValue == null || string.IsNullOrEmpty(curValue.ToString()))
		{
			isOn = false;
		} else
		{
			// Throws for strings other than "True"/"False", in any case, and for types that cannot
			// be converted.
			isOn = System.Convert.ToBoolean(curValue);
		}

		// The switch is set after the old handlers are removed and before the handler is attached, so
		// showing the value does not write it back, nor to the field or key bound before.
		Switch_Content.OnValueChanged.RemoveAllListeners();
		Switch_Content.IsOn = isOn;
		Switch_Content.OnValueChanged.AddListener(OnClickSwitch);
	}

	public void OnClickSwitch(bool isOn)
	{
		Mod_TypeReflectionManager.SetReflectTypeValue(ElementData, isOn);
	}
	#endregion

	public void Clear()
	{
		PrefabSingleton<UIVisualElementPool>.Instance.Pool_Switch.Recycle(transform);

	}

	public Transform GetEleTrs()
	{
		return this.transform;
	}

	#region 初始化
	public void Awake()
	{
		this.Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>() ;
		this.Switch_Content = this.gameObject.transform.Find("Switch_Content").GetComponent<UIWidgets.Switch>() ;
	}

	public Text Text_Name;

	public UIWidgets.Switch Switch_Content;

	#endregion

}
