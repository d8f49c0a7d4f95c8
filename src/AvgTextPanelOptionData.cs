/*
 * Defines the entries the story text panel shows, each of which knows how to display itself. Every
 * subclass overrides ShowUI to route itself to one element method of the panel's AvgText, passing
 * isHirstory through unchanged. The text, parameter and dialog kinds first compare themselves with
 * AvgPresenter.CurShowPlotData, the entry currently shown, to decide whether to merge into that
 * element or open a new one. Text lookups try a global localization key first and fall back to
 * KeyData. AvgTextPanelOptionData simply groups three option sets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public class AvgTextPanelOptionData {
    /// <summary>
    /// Each option set starts as its own fresh instance, so it is non-null until a caller assigns
    /// over it.
    /// </summary>
    public OperationViewData DoorData = new OperationViewData();
    public OperationViewData NodeData = new OperationViewData();
    public OperationViewData NpcData  = new OperationViewData();
}
/// <summary>
/// 剧情文本数据
/// </summary>
public class BasePlotViewData : MOD_ES3Data
{
    /// <summary>
    /// The base version completes without showing anything.
    /// </summary>
    public virtual async Task ShowUI(bool isHirstory=false)
    {
    }
}

/// <summary>
///剧情文本(玩家发言，主角发言，自定义内容)
/// </summary>
public class TextContentPlotViewData : BasePlotViewData
{
	public string ContentKey;
	public string OverrideSpeaker;
	public LocalizationKeyData KeyData;

	/// <summary>
	/// Here a missing key is detected by GetGlobalValue returning the key itself rather than by
	/// HasKey. If that happens and KeyData is null, the raw ContentKey is returned. With both
	/// empty, the result is "".
	/// </summary>
	public string GetValue()
	{
		string text = "";
		if (!string.IsNullOrEmpty(ContentKey))
		{
			text = Singleton<LocalizationHandler>.Instance.GetGlobalValue(ContentKey);
			if (text != ContentKey)
			{
				return text;
			}
		}
		if (KeyData != null)
		{
			text = KeyData.GetValue();
		}
		return text;
	}

	public override async Task ShowUI(bool isHirstory = false)
	{
		if (CheckNarratorMerge())
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.MergeContentPlotTxtElement(this, isHirstory);
		}
		else
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowTxtElement(this, isHirstory);
		}
	}

	/// <summary>
	/// True only when the shown entry is a TextContentPlotViewData (including
	/// TextContentOtherPlotViewData) but not a narrator entry.
	/// </summary>
	public bool CheckNarratorMerge()
	{
		BasePlotViewData lastPlotViewData = MonoSingleton<AvgPresenter>.Instance.CurShowPlotData;
		if (lastPlotViewData == null)
		{
			return false;
		}
		// This test must come before the next one, because narrator entries also derive from
		// TextContentPlotViewData and would otherwise merge here.
		if (lastPlotViewData is TextContentNarratorPlotViewData)
		{
			return false;
		}
		if (!(lastPlotViewData is TextContentPlotViewData))
		{
			return false;
		}
		return true;
	}
}
/// <summary>
/// 剧情文本_情景选项
/// </summary>
public class TextScenarioContentViewData : BasePlotViewData
{
    public MOD.ScenarioConfig.ScenarioData Data;
    public TextureResourceReference    ScenarioIcon;
    public ERelationState              State;
    /// <summary>
    /// Scenario options never merge and always open a new element.
    /// </summary>
    public override async Task ShowUI(bool isHirstory = false)
    {
        await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowScenarioContentElement(this, isHirstory);
    }
}
/// <summary>
///剧情文本(旁白谈话)
/// </summary>
public class TextContentNarratorPlotViewData : TextContentPlotViewData
{
	public bool IsNarrator;

	/// <summary>
	/// Inside this class the call binds to the hiding CheckNarratorMerge below, not the base one,
	/// so narrator lines merge only with narrator lines.
	/// </summary>
	public override async Task ShowUI(bool isHirstory = false)
	{
		if (CheckNarratorMerge())
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.MergeNarrElement(this, isHirstory);
		}
		else
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowTxtNarrElement(this, isHirstory);
		}
	}

	/// <summary>
	/// Because this method is declared new, a caller holding a TextContentPlotViewData reference
	/// still gets the base rule.
	/// </summary>
	public new bool CheckNarratorMerge()
	{
		BasePlotViewData lastPlotViewData = MonoSingleton<AvgPresenter>.Instance.CurShowPlotData;
		if (lastPlotViewData == null)
		{
			return false;
		}
		if (!(lastPlotViewData is TextContentNarratorPlotViewData))
		{
			return false;
		}
		return true;
	}
}
/// <summary>
///剧情文本(系统相关内容)
/// </summary>
public class TextContentOtherPlotViewData : TextContentPlotViewData
{
	public ETextPlotType PlotType;
}
/// <summary>
///剧情文本(包含参数文本)
/// </summary>
public class TextParamPlotViewData : BasePlotViewData
{
	public string ContentKey;
	public LocalizationKeyData KeyData;
	public List<string> ContentParamKeys;
	public List<object> Params;

	/// <summary>
	/// Returns "" when ContentKey is absent from the table and KeyData is null.
	/// </summary>
	private string GetLocalValue()
	{
		string text = "";
		if (!string.IsNullOrEmpty(ContentKey) && Singleton<LocalizationHandler>.Instance.HasKey(ContentKey))
		{
			return Singleton<LocalizationHandler>.Instance.GetGlobalValue(ContentKey);
		}
		if (KeyData != null)
		{
			text = KeyData.GetValue();
		}
		return text;
	}

	/// <summary>
	/// Checks run in order. A string that is a localization key returns its localized text. Any
	/// value whose text parses as an integer becomes that integer, so "007" gives "7". Anything
	/// else keeps the earlier result, which is empty unless the value was a LocalizationKeyData. A
	/// null value throws on ToString, and the catch returns the current result.
	/// </summary>
	public string GetArgsValue(object value)
	{
		string result = string.Empty;
		try
		{
			if (value is LocalizationKeyData localizationKeyData)
			{
				result = localizationKeyData.GetValue();
			}
			if (value is string text && !string.IsNullOrEmpty(text) && Singleton<LocalizationHandler>.Instance.HasKey(text))
			{
				return Singleton<LocalizationHandler>.Instance.GetGlobalValue(text);
			}
			if (int.TryParse(value.ToString(), out var number))
			{
				result = number.ToString();
			}
			return result;
		}
		catch
		{
			return result;
		}
	}

	/// <summary>
	/// ContentParamKeys wins over Params when both are filled. Either list is resolved through
	/// GetArgsValue and then fed into the localized template, so the template's placeholder indices
	/// must stay below the list count or string.Format throws. With two keys, only {0} and {1} may
	/// appear.
	/// </summary>
	public string GetValue()
	{
		List<string> list;
		int i;
		if (ContentParamKeys != null && ContentParamKeys.Count > 0)
		{
			list = new List<string>();
			for (i = 0; i < ContentParamKeys.Count; i++)
			{
				list.Add(GetArgsValue(ContentParamKeys[i]));
			}
			string global = GetLocalValue();
			object[] array = list.ToArray();
			return string.Format(global, array);
		}
		if (Params != null && Params.Count > 0)
		{
			List<string> paramValues = new List<string>();
			for (i = 0; i < Params.Count; i++)
			{
				string item = GetArgsValue(Params[i]);
				paramValues.Add(item);
			}
			string global = GetLocalValue();
			object[] array = paramValues.ToArray();
			return string.Format(global, array);
		}
		return GetLocalValue();
	}
	
	public override async Task ShowUI(bool isHirstory = false)
	{
		if (CheckNarratorMerge())
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.MergeParamPlotTxtElement(this, isHirstory);
		}
		else
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowTxtElement(this, isHirstory);
		}
	}

	/// <summary>
	/// Merges after any TextParamPlotViewData, including a title entry.
	/// </summary>
	public bool CheckNarratorMerge()
	{
		BasePlotViewData lastPlotViewData = MonoSingleton<AvgPresenter>.Instance.CurShowPlotData;
		if (lastPlotViewData == null)
		{
			return false;
		}
		if (!(lastPlotViewData is TextParamPlotViewData))
		{
			return false;
		}
		return true;
	}
}
/// <summary>
///剧情文本(标题)
/// </summary>
public class TextParamTitlePlotViewData : TextParamPlotViewData
{
	public bool IsTitle;
    public int CostCount;       
    /// <summary>
    /// Titles never merge. CostCount is forwarded to the title element.
    /// </summary>
    public override async Task ShowUI(bool isHirstory = false)
    {
        await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowTitleElement(this, isHirstory, false,this.CostCount);
    }
}
/// <summary>
///立绘贴图
/// </summary>
public class TexturePlotViewData : BasePlotViewData
{
	public TextureResourceReference CloseupSprite;

	public override async Task ShowUI(bool isHirstory = false)
	{
		await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowTextureElement(this, isHirstory);
	}
}
/// <summary>
///角色对话
/// </summary>
public class RoleDialogData : BasePlotViewData
{
	public bool IsNpc;
	public bool IsPsychology;
	public string RoleNameKey;
	public LocalizationKeyData RoleNameKeyData;
	public string ContentKey;
	public LocalizationKeyData KeyData;
	public string OverrideSpeaker;
	public GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir RoleDir;
	public TextureResourceReference HeadSprite;

	/// <summary>
	/// Uses the same lookup order as GetNameValue: a known ContentKey first, then KeyData, else "".
	/// </summary>
	public string GetValue()
	{
		string text = "";
		if (!string.IsNullOrEmpty(ContentKey) && Singleton<LocalizationHandler>.Instance.HasKey(ContentKey))
		{
			return Singleton<LocalizationHandler>.Instance.GetGlobalValue(ContentKey);
		}
		if (KeyData != null)
		{
			text = KeyData.GetValue();
		}
		return text;
	}

	public string GetNameValue()
	{
		string text = "";
		if (!string.IsNullOrEmpty(RoleNameKey) && Singleton<LocalizationHandler>.Instance.HasKey(RoleNameKey))
		{
			return Singleton<LocalizationHandler>.Instance.GetGlobalValue(RoleNameKey);
		}
		if (RoleNameKeyData != null)
		{
			text = RoleNameKeyData.GetValue();
		}
		return text;
	}

	public override async Task ShowUI(bool isHirstory = false)
	{
		if (CheckDialogMerge())
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.MergeDialogElement(this, isHirstory);
		}
		else
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowDialogElement(this, isHirstory);
		}
	}

	/// <summary>
	/// Consecutive lines merge only when the NPC flag, the psychology flag, the speaker and the
	/// side all match. Names are compared after localization, so two different keys that resolve to
	/// the same text still merge. The same speaker switching RoleDir opens a new element.
	/// </summary>
	public bool CheckDialogMerge()
	{
		BasePlotViewData lastPlotViewData = MonoSingleton<AvgPresenter>.Instance.CurShowPlotData;
		if (lastPlotViewData == null)
		{
			return false;
		}
		if (!(lastPlotViewData is RoleDialogData roleDialogData))
		{
			return false;
		}
		if (roleDialogData.IsNpc == IsNpc && roleDialogData.IsPsychology == IsPsychology && roleDialogData.GetNameValue() == GetNameValue() && roleDialogData.RoleDir == RoleDir)
		{
			return true;
		}
		return false;
	}
}
