/*
 * Edits the x and y of a transform's local position through two decimal input fields. Fresh shows
 * the current values, and each text change moves the transform at once. Clear returns the element
 * to its pool.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_VE_DoubleInput : MonoBehaviour, I_VEComponent
{

	public Transform DrawTrs;

	#region 刷新


	public void Fresh( Transform showTrs)
	{
		DrawTrs = showTrs;

		Text_LeftName.text = "x";
		InputField_LeftContent.text = showTrs.localPosition.x.ToString();
		InputField_LeftContent.contentType = InputField.ContentType.DecimalNumber;
		InputField_LeftContent.onValueChanged.RemoveAllListeners();
		InputField_LeftContent.onValueChanged.AddListener(OnChangeXAxis);

		Text_RightName.text = "y";
		InputField_RightContent.text = showTrs.localPosition.y.ToString();
		InputField_RightContent.contentType = InputField.ContentType.DecimalNumber;
		InputField_RightContent.onValueChanged.RemoveAllListeners();
		InputField_RightContent.onValueChanged.AddListener(OnChangeYAxis);
	}

	public void OnChangeXAxis( string valueStr)
	{
		float inputNum = 0;
		// Text that doesn't parse as a float, such as an empty field or a lone minus sign, leaves
		// the position unchanged.
		bool canChang = float.TryParse(valueStr, out inputNum);
		if (!canChang)
		{ return; }

		// Only x is replaced and z is written as 0, e.g. typing 1.5 with position (3, 4, 7) gives
		// (1.5, 4, 0).
		Vector3 newPos = new Vector3(inputNum, DrawTrs.localPosition.y, 0);

		DrawTrs.localPosition = newPos;
	}
	public void OnChangeYAxis(string valueStr)
	{
		float inputNum = 0;
		bool canChang = float.TryParse(valueStr, out inputNum);
		if (!canChang)
		{ return; }

		// Works like the x handler with the axes swapped. z is again set to 0.
		Vector3 newPos = new Vector3(DrawTrs.localPosition.x, inputNum, 0);

		DrawTrs.localPosition = newPos;

	}

	#endregion


	public void Clear()
	{
		PrefabSingleton<UIVisualElementPool>.Instance.Pool_DoubleField.Recycle(transform);

	}

	public Transform GetEleTrs()
	{
		return this.transform;
	}

	#region 初始化
	public void Awake()
	{
		this.Text_LeftName = this.gameObject.transform.Find("Text_LeftName").GetComponent<Text>() ;
		this.InputField_LeftContent = this.gameObject.transform.Find("InputField_LeftContent").GetComponent<InputField>() ;
		this.Text_RightName = this.gameObject.transform.Find("Text_RightName").GetComponent<Text>() ;
		this.InputField_RightContent = this.gameObject.transform.Find("InputField_RightContent").GetComponent<InputField>() ;
	}

	public Text Text_LeftName;

	public InputField InputField_LeftContent;

	public Text Text_RightName;

	public InputField InputField_RightContent;

	#endregion

}
