using System;
using System.Collections.Generic;

/// <summary>
/// 循环剧情ID
/// </summary>
public partial class InterludeEvent
{
	/// <summary>
	/// 进入剧情
	/// </summary>
	[Serializable]
	[MenuLabel("进入剧情事件")]
	public class JumpToMoniEventOption : InterludeBaseOption
	{
		/// <summary>
		/// 剧情树的KEY
		/// </summary>
		public string TarKey;
	}

	
	/// <summary>
	/// 存入配音
	/// </summary>
	[Serializable]
	[MenuLabel("对白音频配音")]
	public class AudioClipOption : InterludeBaseOption
	{
		/// <summary>
		/// A key for the voice clip, kept as a string and not as a clip reference.
		/// </summary>
		public string AudioClipId;
	}
	
	/// <summary>
	/// 对白信息
	/// </summary>
	[Serializable]
	[MenuLabel("对白信息")]
	public class ChatMessageOption : InterludeBaseOption
	{
		/// <summary>
		/// 输入发送之前的内容
		/// </summary>
		public List<ChatMessageItem> SelfBeforeLists;
		/// <summary>
		/// 输入发送之后的内容
		/// </summary>
		public List<ChatMessageItem> SelfLaterLists;

		/// <summary>
		/// NPC的对话
		/// </summary>
		public List<ChatMessageItem> NpcMessageLists;

		
		
		/// <summary>
		/// 输入的文本内容
		/// </summary>
		public string InputText;
		
		
		/// <summary>
		/// Marks whether this message needs a random sentence.
		/// </summary>
		public bool Inpaint; //是否需要随机 句子
	}

	/// <summary>
	/// Registers cache keys with a branch. It does not derive from InterludeBaseOption, so it has
	/// no _baseKey.
	/// </summary>
	[Serializable]
	[MenuLabel("对话缓存")]
	public class SetMesCache : IBranchOption, ITestInterlude
	{
		/// <summary>
		/// Cached dialogue items for this option.
		/// </summary>
		public List<ChatMessageItem> Messages;
			
		/// <summary>
		/// Every key is added to the branch cache when the option is registered. A null Keys throws
		/// in the loop below.
		/// </summary>
		public string[] Keys;

		/// <summary>
		/// 目前有两个功能，1是切换对话的背景层级   2是清除而当前对话框的内容
		/// </summary>
		public string CacheKey;

		/// <summary>
		/// Adds each key in order. Duplicate keys are passed on as they are, and how they are
		/// handled is left to Branch.AddCache.
		/// </summary>
		public void RegisteBranchOption(Branch branch)
		{
			// An empty array registers nothing.
			foreach (var key in Keys)
			{
				branch.AddCache(key);
			}
		}
	}
}
