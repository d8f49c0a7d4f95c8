/*
 * Shrinks a UI Text's font size until its preferred height fits its rect height, rerunning
 * whenever the text changes. Each run steps down from MaxTextFontSize one size per frame and stops
 * at MinTextFontSize even if still too tall.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoAdjustTextFontSizeTool : MonoBehaviour
{
	public Text textComponent;

	public int MinTextFontSize;

	public int MaxTextFontSize;

	private string _previousStr;

	private int _adjustVersion;

	private void Start()
	{
		if (textComponent == null)
		{
			textComponent = GetComponent<Text>();
		}
		_previousStr = "";
		if (textComponent == null)
		{
			Debug.LogError("Text组件未找到！");
		}
	}

	private void Update()
	{
		if ((bool)textComponent && textComponent.text != _previousStr)
		{
			AdjustTextSize();
			_previousStr = textComponent.text;
		}
	}

	private async void AdjustTextSize()
	{
		// Bumping the counter makes any earlier run still waiting on a frame return.
		int version = ++_adjustVersion;
		if (!textComponent || MinTextFontSize <= 0 || MaxTextFontSize <= 0)
		{
			return;
		}
		int fontSize = MaxTextFontSize;
		float y = textComponent.rectTransform.sizeDelta.y;
		while (fontSize >= MinTextFontSize)
		{
			textComponent.fontSize = fontSize;
			if (!(textComponent.preferredHeight > y))
			{
				break;
			}
			fontSize--;
			await new WaitForEndOfFrame();
			if (version != _adjustVersion)
			{
				return;
			}
		}
	}
}
