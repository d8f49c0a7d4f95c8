/*
 * Remembers editor UI state keyed by a flag string: a fold flag per foldable element and the
 * selected child tab per tab group. Each kind is kept in a list searched linearly with Find, so
 * the first entry with a matching flag wins, and the setters add an entry when none matches.
 */
using System.Collections.Generic;


public class VisualEditorFoldRecord
{
    public List<VisualFoldEleData> FoldRecordData = new List<VisualFoldEleData>();

    public List<VisualTableEleData> TabRecordData = new List<VisualTableEleData>();

    public bool GetFoldState(string flagStr)
    {
        VisualFoldEleData data = FoldRecordData.Find((o) => o.FlagInfo == flagStr);
        if (data != null)
        {
            return data.FoldState;
        }
        else
        {
            // An unknown flag is recorded as true on first read, so later reads and sets reuse
            // this entry.
            data = new VisualFoldEleData(); data.FlagInfo = flagStr; data.FoldState = true;
            FoldRecordData.Add(data);
            return true;
        }
    }

    public void SetFoldState(string flagStr, bool foldState)
    {
        VisualFoldEleData data = FoldRecordData.Find((o) => o.FlagInfo == flagStr);
        if (data != null)
        {
            data.FoldState = foldState;
        }
        else
        {
            data = new VisualFoldEleData(); data.FlagInfo = flagStr; data.FoldState = foldState;
            FoldRecordData.Add(data);
        }
    }


    public string GetTabSelectName(string flagStr)
    {
        VisualTableEleData data = TabRecordData.Find((o) => o.FlagInfo == flagStr);
        if (data != null)
        {
            return data.SelectChildTabName;
        }
        else
        {
            // Unlike GetFoldState, an unknown tab flag returns an empty string without adding a
            // record.
            return string.Empty;
        }
    }

    public void SetTabSelectName(string flagStr, string childTabName)
    {
        VisualTableEleData data = TabRecordData.Find((o) => o.FlagInfo == flagStr);
        if (data != null)
        {
            data.SelectChildTabName = childTabName;
        }
        else
        {
            data = new VisualTableEleData(); data.FlagInfo = flagStr; data.SelectChildTabName = childTabName;
            TabRecordData.Add(data);
        }
    }

    /// <summary>
    /// After Clear every fold flag reads true again and every tab selection reads empty.
    /// </summary>
    public void Clear()
    {
        FoldRecordData.Clear();
        TabRecordData.Clear();
    }
}
public class VisualFoldEleData
{
    public string FlagInfo;
    public bool FoldState = true;
}

public class VisualTableEleData
{
    public string FlagInfo;
    public string SelectChildTabName;
}
