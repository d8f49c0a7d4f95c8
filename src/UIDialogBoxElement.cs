/*
 * Drives one pooled speech bubble that either follows a unit on screen or sits at a fixed anchor.
 * Install wires up the canvas and the touch listener. ShowContent or ShowExpression then fills and
 * animates the bubble, and UnInstall clears it and sends it back to the dialog pool. ShowContent
 * splits localized text into non-empty lines and types each one out while its voice plays, then
 * waits for a click, an auto-play timeout or a fixed share of time. The shared IsCheckClick flag
 * links the input callbacks to these async loops, and Install must run first because it fetches
 * the canvas that layering and positioning use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cinemachine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;


public class UIDialogBoxElement : MonoBehaviour
{
    /// <summary>
    /// Set by the touch and key handlers and by speed-up checks; ShowContent reads it to finish
    /// typing the current segment or to leave its wait loop, and clears it before each segment's
    /// voice and before each wait.
    /// </summary>
    public bool IsCheckClick;
    public bool IsActive;
    /// <summary>
    /// Remote mode pins the bubble to Trans_Left, hides the dialog corner, mirrors the head and
    /// never shows the next-step tip. UnInstall resets it to false, so it has to be set again for
    /// each use.
    /// </summary>
    public bool IsRemote;
    /// <summary>
    /// While set and not remote, LateUpdate uninstalls the bubble as soon as the role's map room
    /// stops being active; _Clear sets it back to null.
    /// </summary>
    public RoleModel Model;

    // 载入数据
    public async Task ShowContent(RoleModel model, GamePlayEvent.TimeLine.HeadIconDialogData headIconData, GamePlayEvent.TimeLine.DialogBoxData data,
        MOD_Entity_BaseUnit element = null)
    {
        Model = model;
        await new UnityEngine.WaitForSeconds(0.1f);
        UpdateElementLayer();

        // 载入数据
        UnitElement = element;
        ImageSwitch_DialogCorner.gameObject.SetActive(!IsRemote);
        // Name priority: the dialog's own override name, then the NPC data override name, then the
        // role's data name.
        if (data.Override_Localization_Name != null)
            Text_Name.text = data.Override_Localization_Name.GetValue();
        else if (model != null && model.MapModel != null && model.MapModel.Npc != null && model.MapModel.Npc.Data != null)
        {
            var npcData = model.MapModel.Npc.Data as MOD_Data_Npc;
            if (npcData != null && npcData.Localization_OverrideName != null && !string.IsNullOrEmpty(npcData.Localization_OverrideName.InputText))
            {
                // A current NPC record marked as having no visible name hides even the override
                // name behind "???".
                if (model.MapModel.Npc.CurrentRecordData != null && model.MapModel.Npc.CurrentRecordData.NpcRecord.IsNoVisibleName)
                    Text_Name.text = "???";
                else
                    Text_Name.text = npcData.Localization_OverrideName.GetValue();
            }
            else
            {
                Text_Name.text = model.Role.Data.Name;
            }
        }
        else
            Text_Name.text = model.Role.Data.Name;

        // 头像
        Sprite headIcon = headIconData.HeadImage;
        // With no head sprite the no-head background is used and the head seat is hidden; with
        // one, the head background and seat show.
        ImageSwitch_noheadbg.gameObject.SetActive(headIcon == null);
        ImageSwitch_headbg.gameObject.SetActive(headIcon != null);
        Trans_Seat.gameObject.SetActive(headIcon != null);
        Image_head.sprite = headIcon;
        Image_head.SetNativeSize();
        // Only a left-facing head in non-remote mode keeps zero rotation; every other case turns
        // the image 180 degrees on Y, mirroring it.
        if (headIconData.HeadDir == ERoleDir.Left && !IsRemote)
            Image_head.transform.localEulerAngles = Vector3.zero;
        else
        {
            Image_head.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        // 远程对话- 状态
        bool remoteDir = IsRemote && headIconData.HeadImage != null;

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EmotionBubble);
        Trans_Canvas.gameObject.SetActive(true);
        Trans_Expression.gameObject.SetActive(false);
        Trans_Dialog.gameObject.SetActive(true);
        // Turning the object off and straight back on makes Unity run OnDisable/OnEnable on it and
        // its children again, even if it was already active.
        Trans_DialogShowType.gameObject.SetActive(false);
        Trans_DialogShowType.gameObject.SetActive(true);

        // remoteDir needs both remote mode and a head image. It moves the name to the remote
        // anchor, shows the remote name background, and cuts the right padding from 22 to 3.
        Trans_Vertical.gameObject.SetActive(!remoteDir);
        Image_NameBg.gameObject.SetActive(remoteDir);
        Image_Remote.gameObject.SetActive(remoteDir);
        ImageSwitch_Divide.gameObject.SetActive(!remoteDir);
        Image_headBg.gameObject.SetActive(remoteDir);
        HorizontalLayout.padding.right = remoteDir ? 3 : 22;
        Trans_Name.position = remoteDir ? Trans_RemotePos.position : Trans_NormalPos.position;

        if (!remoteDir)
        {
            // 对话类型
            int type = (int)EType.Dialog;
            // Dialog maps to the Dialog skin, or to Expression when remote; Psychology maps to
            // Expression, and any other type keeps Dialog. The index selects images and entries in
            // NameColors/TextColors, so it must stay within those arrays.
            switch (data.Type)
            {
                case GamePlayEvent.TimeLine.DialogBoxData.EType.Dialog:
                    type = (int)EType.Dialog;
                    if (IsRemote) type = (int)EType.Expression;
                    break;
                case GamePlayEvent.TimeLine.DialogBoxData.EType.Psychology:
                    type = (int)EType.Expression;
                    break;
            }

            ImageSwitch_headbg.SetImage(type);
            ImageSwitch_noheadbg.SetImage(type);
            ImageSwitch_DialogCorner.SetImage(type);
            ImageSwitch_Tip.SetImage(type);
            Text_Name.color = NameColors[type];
            Text_Content.color = TextColors[type];

            if (IsRemote)
            {
                ImageSwitch_noheadbg.SetImage(3);
            }
        }
        else
        {
            // The remote layout uses the Remote skin for the backgrounds, skin 0 for the corner
            // and tip, and the Expression colors for text.
            int type = (int)EType.Remote;
            ImageSwitch_headbg.SetImage(type);
            ImageSwitch_noheadbg.SetImage(type);
            ImageSwitch_DialogCorner.SetImage(0);
            ImageSwitch_Tip.SetImage(0);
            Text_Name.color = NameColors[(int)EType.Expression];
            Text_Content.color = TextColors[(int)EType.Expression];
        }

        Trans_NextStepTip.gameObject.SetActive(false);

        if (data.Localization_DesKey != null)
        {
            string content = data.Localization_DesKey.GetValue();
            // A key that resolves to empty text closes the bubble straight away, without sound or
            // typing.
            if (string.IsNullOrEmpty(content))
            {
                UnInstall();
                return;
            }

            //分段
            string[] arr = content.Split('\n');
            // Blank lines are dropped, so "A\n\nB" gives two segments and the fixed-time split
            // below divides by 2.
            GroupArr.Clear();
            for (int i = 0; i < arr.Length; i++)
            {
                var str = arr[i];
                if (!string.IsNullOrEmpty(str))
                    GroupArr.Add(str);
            }

            Text targetText = null;
            Text targetBaseText = null;
            string oneContent = "";
            for (var i = 0; i < this.GroupArr.Count; i++)
            {
                // Text_Content_Base receives the full segment at once, while its child
                // Text_Content is rewritten at every typing step.
                Text_Content.text = "";
                Text_Content_Base.text = "";
                targetText = Text_Content;
                targetBaseText = Text_Content_Base;
                oneContent = GroupArr[i];

                oneContent = GameHelper.CleanCellLines(oneContent);
                // A trailing comma or full stop is removed before display. When the last character
                // is judged Chinese, "," "." and "。" are stripped; otherwise only "," and "。" are.
                // For example, "Hello," is shown as "Hello".
                string str = oneContent[^1].ToString();
                if (GameHelper.CheckStrChinese(str))
                {
                    //如果最后 , . 这个样式的符号
                    if (str == "," || str == "." || str == "。")
                    {
                        oneContent = oneContent.Substring(0, oneContent.Length - 1);
                    }
                }
                else
                {
                    //如果最后 , 这个样式的符号
                    if (str == "," || str == "。")
                    {
                        oneContent = oneContent.Substring(0, oneContent.Length - 1);
                    }
                }

                if (targetBaseText != null)
                {
                    targetBaseText.text = oneContent;
                }

                int singleWordIndex = 0;
                int textCount = oneContent.Length;

                IsCheckClick = false;
                float voiceTime = 0f;
                // voiceTime is whatever PlayVoice returns, and auto-play later compares elapsed
                // time against it. With voice closed it stays 0.
                if (!data.IsCloseVoice)
                {
                    if (!string.IsNullOrEmpty(data.OverrideSpeaker))
                        voiceTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(data.OverrideSpeaker, GroupArr[i]);
                    else
                        voiceTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(model.Speaker, GroupArr[i]);
                }

                // The id is captured now so that each later stop targets this segment's voice and
                // not one started afterwards.
                uint voiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
                // The bound is inclusive, so a 3-character segment runs indices 0, 1, 2 and 3:
                // four AddAlphaTags passes, each followed by a TextSpeed wait.
                while (singleWordIndex <= textCount)
                {
                    string tween = GameHelper.AddAlphaTags(oneContent, singleWordIndex);
                    targetText.text = tween;
                    await new UnityEngine.WaitForSeconds(PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed);
                    singleWordIndex++;

                    //跳过
                    if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                    {
                        PrefabSingleton<AudioManager>.Instance.StopVoice(voiceId);
                        UnInstall();
                        return;
                    }

                    // A click during typing shows the segment at once; the segment still moves on
                    // to the wait step below instead of skipping it.
                    if (IsCheckClick)
                    {
                        targetText.text = oneContent;
                        break;
                    }
                    
                    // When the battle ends, restarts or is given up, typing is cut short the same
                    // way a click would.
                    if (BattleHelper.IsInBattle)
                    {
                        if (BattleHelper.FightContent.IsFightOver || BattleHelper.FightContent.IsRestartBattleBreak || BattleHelper.FightContent.IsGiveUpBattleBreak)
                        {
                            targetText.text = oneContent;
                            break;
                        }
                    }
                }

                await new UnityEngine.WaitForSeconds(0.2f);
                // The next-step tip appears only in click-to-continue mode (Time 0) and never for
                // remote bubbles.
                Trans_NextStepTip.gameObject.SetActive(data.Time == 0 && !IsRemote);

                // A Time of 0 means each segment waits for a click, speed-up, auto-play timeout or
                // battle break. Any other value divides the time evenly across the segments.
                if (data.Time == 0)
                {
                    IsCheckClick = false;
                    float curTime = 0;
                    while (true)
                    {
                        // Leaving because the bubble was disabled or neither world exists only
                        // stops the voice; no UnInstall happens on this path.
                        if (this.gameObject == null || !this.gameObject.activeInHierarchy ||
                            (!Singleton<GameWorld>.HasInstance && !Singleton<HallWorld>.HasInstance))
                        {
                            PrefabSingleton<AudioManager>.Instance.StopVoice(voiceId);
                            return;
                        }

                        // Speed-up here only ends the current wait; the next segment's typing loop
                        // then sees the same flag and closes the dialog.
                        if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                        {
                            IsCheckClick = true;
                        }

                        // Auto-play adds up frame times. With voiceTime 2.5 it moves on once more
                        // than 2.5 s have passed; with voice off it moves on after the first frame
                        // with a positive delta.
                        if (Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay)
                        {
                            curTime += Time.deltaTime;
                            if (curTime > voiceTime)
                                IsCheckClick = true;
                        }

                        if (IsCheckClick)
                        {
                            PrefabSingleton<AudioManager>.Instance.StopVoice(voiceId);
                            break;
                        }

                        if (BattleHelper.IsInBattle)
                        {
                            if (BattleHelper.FightContent.IsFightOver || BattleHelper.FightContent.IsRestartBattleBreak || BattleHelper.FightContent.IsGiveUpBattleBreak)
                            {
                                PrefabSingleton<AudioManager>.Instance.StopVoice(voiceId);
                                break;
                            }
                        }

                        await new UnityEngine.WaitForEndOfFrame();
                    }
                }
                else
                {
                    // For example, Time 6 over 3 segments waits 6 / 3 = 2 after each segment.
                    var averageTime = data.Time / GroupArr.Count;
                    await new UnityEngine.WaitForSeconds(averageTime);
                }

                Trans_NextStepTip.gameObject.SetActive(false);
            }

            UnInstall();
            oneContent = null;
            targetText = null;
        }
    }

    /// <summary>
    /// Shows an emote bubble instead of text: the dialog part is hidden, the animator restarts
    /// "Show" from frame 0 at zero scale, and the bubble uninstalls itself after 1.8 s.
    /// </summary>
    public async Task ShowExpression(RoleModel model, EExpression type)
    {
        Model = model;
        await new UnityEngine.WaitForSeconds(0.1f);
        UpdateElementLayer();

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EmotionBubble);
        Trans_Canvas.gameObject.SetActive(true);
        Trans_Dialog.gameObject.SetActive(false);
        Trans_Expression.gameObject.SetActive(true);
        Anim_Expression.transform.localScale = Vector3.zero;
        Anim_Expression.Play("Show", 0, 0f);
        // Angry uses background image 1; every other expression uses 0.
        ImageSwitch_ExpressionBg.SetImage(type == EExpression.Angry ? 1 : 0);
        ImageSwitch_Expression.SetImage((int)type);
        await new UnityEngine.WaitForSeconds(1.80F);
        UnInstall();
    }


    /// <summary>
    /// 安装对话框
    /// </summary>
    /// <param name="target"></param>
    public void Install(Transform target = null)
    {
        // Clearing first also unregisters _ClickScreen, so calling Install twice does not register
        // the listener twice.
        _Clear();
        IsActive = true;
        _target = target;
        InputListenerManager.RegisterTouchUpEvent(_ClickScreen);
        _canvas = GetComponent<Canvas>();
        // _canvas is only fetched here, and UpdateElementLayer and FreshPos both depend on it.
        _canvas.worldCamera = PrefabSingleton<UIRoot>.Instance.CurrentCamera;
    }

    public void UnInstall()
    {
        _Clear();
        IsRemote = false;
        IsActive = false;
        // Returns the transform to the dialog pool; pending async loops end through their speed-up
        // and active-state checks.
        PrefabSingleton<PoolResManager>.Instance.Pool_Dialog.Recycle(transform);
    }

    private void _ClickScreen()
    {
        // A touch-up only counts as "advance" when GetSelectObject finds no RectTransform, so
        // touches on other UI do not skip dialog.
        var obj = InputListenerManager.Instance.GetSelectObject(typeof(RectTransform));
        if (obj == null)
        {
            IsCheckClick = true;
        }
    }

    /// <summary>
    /// Both key handlers have the same effect as a screen click.
    /// </summary>
    public void KeyDownJumpSpeak()
    {
        IsCheckClick = true;
    }

    public void OnKeyDownJump()
    {
        IsCheckClick = true;
    }

    private void _Clear()
    {
        Model = null;
        InputListenerManager.UnRegisterTouchUpEvent(_ClickScreen);
        Trans_Expression.gameObject.SetActive(false);
        Trans_Dialog.gameObject.SetActive(false);
        Trans_Canvas.gameObject.SetActive(false);
        Trans_DialogShowType.gameObject.SetActive(false);
        Text_Content.text = "";
        Text_Content_Base.text = "";
    }

    public void UpdateElementLayer()
    {
        // In battle the bubble draws on the "UI" sorting layer at order 1; elsewhere it uses
        // "Default" at order 0.
        if (BattleHelper.IsInBattle)
        {
            _canvas.sortingLayerName = "UI";
            _canvas.sortingOrder = 1;
        }
        else
        {
            _canvas.sortingLayerName = "Default";
            _canvas.sortingOrder = 0;
        }
    }

    public void FreshPos()
    {
        if (IsRemote)
        {
            Trans_Canvas.position = Trans_Left.position;
            return;
        }

        // Projects the target into screen space with the battle or map camera, then back into
        // world space with the UI camera. This keeps the bubble over the unit as either camera
        // moves.
        Camera sceneCamera = BattleHelper.IsInBattle ? BattleHelper.BattleCam : BattleHelper.MapCam;
        if (_target == null || sceneCamera == null)
            return;

        Vector3 screenPos = sceneCamera.WorldToScreenPoint(_target.position + _offsetPos);
        // Setting the depth to the canvas plane distance puts the point on the canvas plane when
        // ScreenToWorldPoint unprojects it.
        screenPos.z = _canvas.planeDistance;
        if (PrefabSingleton<UIRoot>.Instance.CurrentCamera != null)
        {
            Trans_Canvas.position = PrefabSingleton<UIRoot>.Instance.CurrentCamera.ScreenToWorldPoint(screenPos);
        }
    }

    public void LateUpdate()
    {
        // If the camera for the current mode is missing, positioning and room checks are skipped
        // for this frame.
        bool missingMapCam = !BattleHelper.IsInBattle && BattleHelper.MapCam == null;
        bool missingBattleCam = BattleHelper.IsInBattle && BattleHelper.BattleCam == null;
        if (missingMapCam || missingBattleCam)
            return;

        if (!IsRemote && Model != null && Model.Role != null && Model.Role.Model.MapModel != null && !Model.Role.Model.MapModel.Room.IsActive)
        {
            UnInstall();
            return;
        }

        FreshPos();
    }

    public void Awake()
    {
        // Every reference is found by a fixed child path, so renaming or moving a node makes Find
        // return null and the following GetComponent call throw.
        Transform root = gameObject.transform;
        const string dialog = "Trans_Canvas/Trans_Dialog";
        const string showType = dialog + "/Trans_DialogShowType";
        const string content = showType + "/Trans_common_content";
        const string headBg = content + "/ImageSwitch_headbg";
        const string expression = "Trans_Canvas/Trans_Expression";
        const string anim = expression + "/Anim_Expression";

        Trans_Left = root.Find("Trans_Left");
        Trans_Canvas = root.Find("Trans_Canvas");
        Trans_Dialog = root.Find(dialog);
        Trans_DialogShowType = root.Find(showType);
        Trans_common_content = root.Find(content);
        ImageSwitch_noheadbg = root.Find(content + "/ImageSwitch_noheadbg").GetComponent<UIImageSwitch>();
        Trans_Seat = root.Find(content + "/Trans_Seat");
        ImageSwitch_headbg = root.Find(headBg).GetComponent<UIImageSwitch>();
        Image_headBg = root.Find(headBg + "/Image_headBg").GetComponent<Image>();
        Image_head = root.Find(headBg + "/Image_head").GetComponent<Image>();
        Trans_Vertical = root.Find(headBg + "/Trans_Vertical");
        ImageSwitch_DialogCorner = root.Find(content + "/ImageSwitch_DialogCorner").GetComponent<UIImageSwitch>();
        Image_Remote = root.Find(content + "/Image_Remote").GetComponent<Image>();
        Image_NameBg = root.Find(content + "/Image_Remote/Image_NameBg").GetComponent<Image>();
        Trans_NextStepTip = root.Find(content + "/Trans_NextStepTip");
        ImageSwitch_Tip = root.Find(content + "/Trans_NextStepTip/ImageSwitch_Tip").GetComponent<UIImageSwitch>();
        Text_Content_Base = root.Find(content + "/Text_Content_Base").GetComponent<Text>();
        Text_Content = root.Find(content + "/Text_Content_Base/Text_Content").GetComponent<Text>();
        Trans_NormalPos = root.Find(content + "/Trans_NormalPos");
        Trans_RemotePos = root.Find(content + "/Trans_RemotePos");
        Trans_Name = root.Find(content + "/Trans_Name");
        ImageSwitch_Divide = root.Find(content + "/Trans_Name/ImageSwitch_Divide").GetComponent<UIImageSwitch>();
        Text_Name = root.Find(content + "/Trans_Name/Text_Name").GetComponent<Text>();
        Trans_Expression = root.Find(expression);
        Anim_Expression = root.Find(anim).GetComponent<Animator>();
        ImageSwitch_ExpressionBg = root.Find(anim + "/ImageSwitch_ExpressionBg").GetComponent<UIImageSwitch>();
        ImageSwitch_Expression = root.Find(anim + "/ImageSwitch_Expression").GetComponent<UIImageSwitch>();
        Button_Click = root.Find(anim + "/ImageSwitch_Expression/Button_Click").GetComponent<Button>();
    }

    /// <summary>
    /// The int values index the image switches and the two color arrays: Dialog 0, Expression 1,
    /// Remote 2.
    /// </summary>
    public enum EType
    {
        [LabelText("对话")]
        Dialog,
        [LabelText("表情")]
        Expression,
        [LabelText("远程对话")]
        Remote
    }

    /// <summary>
    /// Each value is cast straight to the ImageSwitch_Expression image index, so the numbers must
    /// match the order of those images.
    /// </summary>
    public enum EExpression
    {
        [LabelText("生气")]
        Angry, // 0
        [LabelText("睡觉")]
        Sleep, // 1
        [LabelText("悲伤")]
        Sad, // 2
        [LabelText("疑惑")]
        Doubt, // 3
        [LabelText("惊讶")]
        Surprised, // 4
        [LabelText("快乐")]
        Happy, // 5
        [LabelText("烦恼")]
        Fail, // 6

        [LabelText("思考")]
        Ellipsis_Face = 13
    }

    private Vector3 _offsetPos;
    private Canvas _canvas;
    private Transform _target;
    public HorizontalLayoutGroup HorizontalLayout;
    public Transform Trans_Left;
    public Transform Trans_Canvas;
    public Transform Trans_Dialog;
    public Transform Trans_DialogShowType;
    public Transform Trans_common_content;
    public UIImageSwitch ImageSwitch_noheadbg;
    public Transform Trans_Seat;
    public UIImageSwitch ImageSwitch_headbg;
    public Image Image_headBg;
    public Image Image_head;
    public Transform Trans_Vertical;
    public UIImageSwitch ImageSwitch_DialogCorner;
    public Image Image_Remote;
    public Image Image_NameBg;
    public Transform Trans_NextStepTip;
    public UIImageSwitch ImageSwitch_Tip;
    public Text Text_Content_Base;
    public Text Text_Content;
    public Transform Trans_NormalPos;
    public Transform Trans_RemotePos;
    public Transform Trans_Name;
    public UIImageSwitch ImageSwitch_Divide;
    public Text Text_Name;
    public Transform Trans_Expression;
    public Animator Anim_Expression;
    public UIImageSwitch ImageSwitch_ExpressionBg;
    public UIImageSwitch ImageSwitch_Expression;
    public Button Button_Click;

    /// <summary>
    /// Inspector button that replays the voice for the currently shown base text.
    /// </summary>
    [Button("测试语音")]
    public void TestButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlayVoice(Model.Speaker, Text_Content_Base.text, false);
    }

    [Button]
    public void EditorTestWidth(Text text)
    {
        Debug.LogError(GameHelper.GetStringWidth(text, text.text));
    }

    /// <summary>
    /// Indexed by the EType value chosen in ShowContent, which only ever picks Dialog or
    /// Expression.
    /// </summary>
    public Color[] NameColors = new Color[2];
    public Color[] TextColors = new Color[2];
    /// <summary>
    /// Reused across calls and cleared at the start of each text load; it holds the non-empty lines
    /// of the current dialog.
    /// </summary>
    public List<string> GroupArr = new List<string>();

    // 记录单元元素
    public MOD_Entity_BaseUnit UnitElement;
}
