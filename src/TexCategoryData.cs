/*
 * Groups resource entries under one title string for category display.
 */
using System.Collections.Generic;

public class TexCategoryData
{
    public string TexTitleStr;
    public List<ResourceData> categoryDatas = new List<ResourceData>();
}
