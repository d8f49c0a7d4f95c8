/*
 * Shows one random reward entry: FreshView keeps the data, calls Install on each of its items, and
 * displays the localized Name; Items must not be null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomRewardViewData
{
    public string Name;
    public Sprite Icon;
    public List<MOD_Dynamic_Item> Items;
}

public class UIRandomRewardElement : MonoBehaviour
{
    public RandomRewardViewData Data;

    public Text Text_Content;

    public void FreshView(RandomRewardViewData data)
    {
        Data = data;
        Data.Items.ForEach(o =>
        {
            o.Install();
        });

        Text_Content.text = Singleton<LocalizationHandler>.Instance.GetValue(data.Name, "");
    }


    public void Awake()
    {
        Text_Content = transform.Find("Text_Content").GetComponent<Text>();
    }
}
