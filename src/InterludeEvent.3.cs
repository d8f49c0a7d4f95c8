/*
 * Declares three menu-labelled, serializable option classes derived from InterludeBaseOption; only
 * BackInterludeCheck holds data, the int BaseCheckKey.
 */
using System;


public partial class InterludeEvent
{


	/// <summary>
	/// 高中任务剧情
	/// </summary>
	[Serializable]
	[MenuLabel("高中任务报酬")]
	public class InterludeSchoolSuccessRewrad : InterludeBaseOption
	{
	}


	[Serializable]
	[MenuLabel("半路中止检测")]
	public class BackInterludeCheck : InterludeBaseOption
	{
		public int BaseCheckKey;
	}


	/// <summary>
	/// 半路提前中止
	/// </summary>
	[Serializable]
	[MenuLabel("半路中止")]
	public class BackInterlude : InterludeBaseOption
	{
	}
}
