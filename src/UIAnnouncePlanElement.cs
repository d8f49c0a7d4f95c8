/*
 * Holds the three text fields of an announcement plan entry, which Awake finds by child path.
 * Callers fill the texts only after Awake has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class UIAnnouncePlanElement : MonoBehaviour
{
    [NonSerialized] public Text Text_PlanTime;
    [NonSerialized] public Text Text_PlanName;
    [NonSerialized] public Text Text_PlanContent;

    public void Awake()
    {
        Text_PlanTime = gameObject.transform.Find("Text_PlanTime") .GetComponent<Text>();
        Text_PlanName = gameObject.transform.Find("Text_PlanName") .GetComponent<Text>();
        Text_PlanContent = gameObject.transform.Find("ScrollView/Viewport/Content/Text_PlanContent") .GetComponent<Text>();
    }
}
