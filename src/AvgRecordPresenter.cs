/*
 * Tracks whether the AVG record panel is open and passes each request to the shared
 * UIAvgRecordPanel. The Open overloads set IsOpen and show endings, experience data with history,
 * or the text record view, Close resets the flag, and ShowRecordInfo hands the game instance's
 * text records to the panel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public class AvgRecordPresenter : Singleton<AvgRecordPresenter>
{
    public bool IsOpen;

    public async Task Open(List<ModuleEndingData> list)
    {
        IsOpen = true;
        PrefabSingleton<UIAvgRecordPanel>.Instance.OnClickEnding(list);
    }

    public async Task Open(List<ModuleExperienceData> list, List<BasePlotViewData> historyDatas)
    {
        IsOpen = true;
        PrefabSingleton<UIAvgRecordPanel>.Instance.OnClickEnding(list, historyDatas);
    }

    public async Task Open()
    {
        IsOpen = true;
        PrefabSingleton<UIAvgRecordPanel>.Instance.Open();
        // Clearing comes after Open and before OnClickRecord, so the record view starts without
        // plot view data left from an earlier session.
        PrefabSingleton<UIAvgRecordPanel>.Instance.ClearPlotViewDats();
        PrefabSingleton<UIAvgRecordPanel>.Instance.OnClickRecord();
    }

    public void Close()
    {
        IsOpen = false;
        PrefabSingleton<UIAvgRecordPanel>.Instance.Close();
    }

    public async Task ShowRecordInfo()
    {
        var list = Singleton<GameWorld>.Instance.GameInstance.Data.TextRecordDatas;
        await PrefabSingleton<UIAvgRecordPanel>.Instance.ShowRecordInfo(list);
    }
}
