using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = System.Object;

namespace MOD
{
    /// <summary>
    /// 游戏成就解锁条件  运行时不要用解析  统一使用[ConditionTypeDict]
    /// </summary>
    public enum EGameAchievementType
    {
        /// <summary>
        /// 非手动解锁的都会被隐藏
        /// </summary>
        Hide,

        /// <summary>
        /// 添加移动时间
        /// </summary>
        MoveTime,

        /// <summary>
        /// 添加强制移动
        /// </summary>
        ForceMoveChance,

        /// <summary>
        /// 添加感性时间
        /// </summary>
        LinkTime,

        /// <summary>
        /// 添加理性时间
        /// </summary>
        UnLinkTime,

        /// <summary>
        /// 添加拒绝对话
        /// </summary>
        RefuseChat,

        /// <summary>
        /// 添加拖拽动作
        /// </summary>
        Drag, 

        /// <summary>
        /// 添加玩家存活时间
        /// </summary>
        SurvivalTime,

        /// <summary>
        /// 添加创造日记次数
        /// </summary>
        CreateDiaryCount,

        /// <summary>
        /// 添加创造创意点子次数
        /// </summary>
        CreateIdearCount,

        /// <summary>
        /// 添加解决灵感包打断打次数
        /// </summary>
        ResolveBreakCount,

        /// <summary>
        /// 添加成功保存次数
        /// </summary>
        SaveSuccess,

        /// <summary>
        /// 添加新书创作失败次数
        /// </summary>
        CreateNewBookFail,

        /// <summary>
        /// 章节特殊事件次数
        /// </summary>
        ChapterSpecialEvent,

        /// <summary>
        /// 打破次元壁按钮点击次数
        /// </summary>
        BreakDimensionBtn,

        /// <summary>
        /// 首次写完书
        /// </summary>
        FirstWriteFinish,

        /// <summary>
        /// 删除存档次数
        /// </summary>
        DeleteSaveCount,

        /// <summary>
        /// 不创造日记
        /// </summary>
        NotCreateDiary,

        /// <summary>
        /// 不创造创意
        /// </summary>
        NotCreateIdea,

        /// <summary>
        /// 不创造创意灵感包
        /// </summary>
        NotCreateIdeaSplash,

        /// <summary>
        /// AI书评次数
        /// </summary>
        AIBookReviewCount,

        /// <summary>
        /// 五天之内不创作日记创意创意领感包
        /// </summary>
        DiaryAndIdeaNotCreateWithinDay,

        /// <summary>
        /// 成功写新书次数
        /// </summary>
        FirstWriteNewAuthorSuccessCount,

        /// <summary>
        /// 连续成功写新书次数
        /// </summary>
        FirstWriteNewAuthorSuccessCountInRow,

        /// <summary>
        /// 设置角度值
        /// </summary>
        SetScreenRotationValue,

        /// <summary>
        /// 不在图书馆修改小织相关内容
        /// </summary>
        NotRefreshWeaverContentInLibrarySheet,

        /// <summary>
        /// 更换成功语言次数
        /// </summary>
        ChangeLanguageSuccessCount,

        /// <summary>
        /// Freya空格次数
        /// </summary>
        FreyaAINullStrCount,

        /// <summary>
        /// 妖精约聊词语
        /// </summary>
        IdaipChatKeywordCount,

        /// <summary>
        /// 在桌面赠送饼干
        /// </summary>
        GiveCookieInDesktop,

        /// <summary>
        /// 给巫女赠送饼干
        /// </summary>
        GiveCookieToSibyl,

        /// <summary>
        /// Freya使用options.json中的AIApiKey
        /// </summary>
        FreyaUseOptionApiKey,

        /// <summary>
        /// 更换表盘次数
        /// </summary>
        ChangeWatchCount,

        /// <summary>
        /// AI命令行循环次数
        /// </summary>
        AICmdWhileCount,

        /// <summary>
        /// 前往日记本命令成功
        /// </summary>
        TurnToDiaryCmdSuccessCount,

        /// <summary>
        /// 关闭日记本命令成功
        /// </summary>
        CloseDiaryCmdSuccessCount,
        
        /// <summary>
        /// 推进到下一天失败
        /// </summary>
        NextDayFailCount,

        /// <summary>
        /// 推进到下一天成功
        /// </summary>
        NextDaySuccessCount,

        /// <summary>
        /// 随机读取书为同一本书
        /// </summary>
        DifferentRandomBooks,

        /// <summary>
        /// 图书馆迭代次数
        /// </summary>
        BookGroupIterationCount,

        /// <summary>
        /// 查看了极致版
        /// </summary>
        GinkgoBookInspection,
    }

    /// <summary>
    /// 游戏成就表格数据
    /// </summary>
    [Serializable]
    public class GameAchievementTableData
    {
        /// <summary>
        /// Static, so it is shared by every row rather than stored per record; the save serializer
        /// writes it with each row, and reading any row overwrites it for all of them.
        /// </summary>
        public static string FolderName = "GameAchievementTable";

        /// <summary>
        /// 主键Id
        /// </summary>
        public int Id;

        /// <summary>
        /// 名称的多语言key
        /// </summary>
        public LocalizationGameAchievementKeyData NameLoc;

        /// <summary>
        /// 简介的多语言key
        /// </summary>
        public LocalizationGameAchievementKeyData DescLoc;

        /// <summary>
        /// 成就图标
        /// </summary>
        public TextureResourceReference IconReference;

        /// <summary>
        /// 成就类型
        /// </summary>
        public EGameAchievementType AchievementType;

        /// <summary>
        /// 初始是否隐藏
        /// </summary>
        public bool InitHide;

        /// <summary>
        /// 绑定模块
        /// </summary>
        public string BindingModule;

        /// <summary>
        /// 打开配置表的Key
        /// </summary>
        public string EditorSheetKey;
    }
}
