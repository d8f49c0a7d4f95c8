/*
 * Unity component that fills a title and description text pair, hiding either text object whenever
 * its string is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDetailedTipAdditionalElement : MonoBehaviour
{
	public UnityEngine.UI.Text Text_Title;
	public UnityEngine.UI.Text Text_Desc;

	public void SetElement(string title, string desc)
	{
		if (string.IsNullOrEmpty(title))
		{
			Text_Title.gameObject.SetActive(false);
		}
		else
		{
			Text_Title.gameObject.SetActive(true);
			Text_Title.text = title;
		}
		if (string.IsNullOrEmpty(desc))
		{
			Text_Desc.gameObject.SetActive(false);
		}
		else
		{
			Text_Desc.gameObject.SetActive(true);
			Text_Desc.text = desc;
		}
	}

	public void Awake()
    {
		// Replaces any inspector-assigned references with direct children named Text_Title and
		// Text_Desc, so those children must exist.
		Text_Title = gameObject.transform.Find("Text_Title").GetComponent<Text>();
		Text_Desc = gameObject.transform.Find("Text_Desc").GetComponent<Text>();
	}
}
