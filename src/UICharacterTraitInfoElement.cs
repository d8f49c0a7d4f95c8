/*
 * Drives one entry in the trait list of UICharacterTraitInfoPanel: FreshData binds a
 * MOD_Dynamic_Trait, fills the name texts, picks a type icon and shows the sleepy overlay for
 * crazy traits. Clicks on Button_Select and calls to OnSelected go to the click callback the panel
 * passes in. Pointer enter and SetSelected(true) ask the panel singleton to light this element's
 * frame and turn off every other frame. Drag and scroll events on the button are forwarded to the
 * panel's trait ScrollRect, so the list still scrolls when a drag starts on an entry. Reset must
 * run before the instance goes back to the pool, and once Trait is null the forwarding handlers do
 * nothing.
 */
using System;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICharacterTraitInfoElement : MonoBehaviour
{
   /// <summary>
   /// Text colours applied by SetState: TextRed for the selected state, TextWhite otherwise.
   /// </summary>
   public Color TextWhite;
   public Color TextRed;
   public MOD_Dynamic_Trait Trait;
   /// <summary>
   /// Callbacks supplied by FreshData; either may be null because they are invoked with
   /// null-conditional calls, and Reset clears both before pooling.
   /// </summary>
   private UnityEngine.Events.UnityAction<UICharacterTraitInfoElement> _onElementClick;
   private UnityEngine.Events.UnityAction<UICharacterTraitInfoElement> _onPointEnter;
   /// <summary>
   /// Taken from the panel singleton in FreshData and used only by the drag and scroll forwarding
   /// handlers.
   /// </summary>
   private ScrollRect _scrollRect;
   public Animator Anim_Content;
   public UnityEngine.UI.Image Image_Frame;
   public Transform Trans_UnSelected;
   public UIImageSwitch ImageSwitch_UnSelect;
   public Text Text_UnSelectedName;
   public Transform Trans_Selected;
   public UIImageSwitch ImageSwitch_Select;
   public UIImageSwitch ImageSwitch_DeleteSelect;
   public Transform Trans_Option;
   public Transform Trans_PointEnter;
   public Text Text_SelectedOptionName;
   public Transform Trans_Single;
   public Text Text_SelectedSingleName;
   public Transform Trans_SleepyCrazyTrait;
   public Text Text_CrazyTraitName;
   public Button Button_Select;
   public void FreshData(MOD_Dynamic_Trait trait, UnityEngine.Events.UnityAction<UICharacterTraitInfoElement> onElementClick = null, UnityEngine.Events.UnityAction<UICharacterTraitInfoElement> onPointEnter = null)
   {
      // A trait without Config is ignored entirely, so the element keeps whatever it showed
      // before, including any earlier Trait and callbacks.
      if (trait == null || trait.Config == null)
      {
         return;
      }

      // Clears a highlight left over from a previous use of this pooled instance.
      ActiveFrame(false);
      
      Trait = trait;
      _onElementClick = onElementClick;
      _onPointEnter = onPointEnter;
      _scrollRect = PrefabSingleton<UICharacterTraitInfoPanel>.Instance.ScrollView_TraitDetail;
      
      // Removing old listeners first stops a reused instance from firing once per earlier binding;
      // the lambda reads _onElementClick at click time, so it follows later FreshData or Reset
      // calls.
      Button_Select.onClick.RemoveAllListeners();
      Button_Select.onClick.AddListener(() =>
      {
         _onElementClick?.Invoke(this);
      });

      // Without a localization name the three name texts keep their previous contents.
      if (Trait.Config.Localization_Name != null)
      {
         GameHelper.SetLocalization(Text_UnSelectedName, Trait.Config.Localization_Name);
         GameHelper.SetLocalization(Text_SelectedSingleName, Trait.Config.Localization_Name);
         GameHelper.SetLocalization(Text_CrazyTraitName, Trait.Config.Localization_Name);
      }
      
      // Maps the trait type to an icon index shared by the selected and unselected image switches,
      // e.g. Concept gives index 2 and Opportunity gives 5; any other type leaves both icons as
      // they were.
      switch (Trait.Config.Type)
      {
         case ETraitType.Encounter:
            _SetImage(0);
            break;
         case ETraitType.Personality:
            _SetImage(1);
            break;
         case ETraitType.Concept:
            _SetImage(2);
            break;
         case ETraitType.Experience:
            _SetImage(3);
            break;
         case ETraitType.Crazy:
            _SetImage(4);
            break;
         case ETraitType.Opportunity:
            _SetImage(5);
            break;
      }
      
      // The overlay shows only when both hold, e.g. a crazy trait in the Sleepy state; a crazy
      // trait in any other state, or any non-crazy trait, hides it.
      Trans_SleepyCrazyTrait.gameObject.SetActive(Trait.IsCrazyTrait && Trait.CurrentState == ETraitState.Sleepy);
   }
   
   public void OnSelected()
   {
      _onElementClick?.Invoke(this);
   }

   /// <summary>
   /// Swaps the selected and unselected visuals and recolours both name texts; it does not touch
   /// the frame, which ActiveFrame and SetSelected handle.
   /// </summary>
   public void SetState(bool isSelected)
   {
      Trans_Selected.gameObject.SetActive(isSelected);
      Trans_UnSelected.gameObject.SetActive(!isSelected);
      
      if (isSelected)
      {
         Text_SelectedOptionName.color = TextRed;
         Text_UnSelectedName.color = TextRed;
      }
      else if (!isSelected)
      {
         Text_SelectedOptionName.color = TextWhite;
         Text_UnSelectedName.color = TextWhite;
      }
   }
   
   /// <summary>
   /// Going through the panel moves the frame here and removes it from every other listed element,
   /// before the pointer callback runs.
   /// </summary>
   public void OnPointerEnter()
   {
      PrefabSingleton<UICharacterTraitInfoPanel>.Instance.ActiveElementFrame(this);
      _onPointEnter?.Invoke(this);
   }

   public void OnPointerExit()
   {
      ActiveFrame(false);
   }

   /// <summary>
   /// false only hides this element's frame; true lets the panel highlight this one and clear the
   /// rest. Neither branch calls SetState.
   /// </summary>
   public void SetSelected(bool select)
   {
      if(!select)
         ActiveFrame(false);
      else
      {
         //刷新当前界面 
         PrefabSingleton<UICharacterTraitInfoPanel>.Instance.ActiveElementFrame(this);
      }
   }

   /// <summary>
   /// Both switches get the same index, so the icon matches whichever visual SetState shows.
   /// </summary>
   private void _SetImage(int index)
   {
      ImageSwitch_Select.SetImage(index);
      ImageSwitch_UnSelect.SetImage(index);
   }

   public void ActiveFrame(bool active)
   {
      Image_Frame.gameObject.SetActive(active);
   }
   
   //清除数据 回收会池子前调用
   public void Reset()
   {
      Trait = null;
      _onElementClick = null;
      _onPointEnter = null;
   }

   /// <summary>
   /// The Trait check skips elements that were never bound or were Reset, where _scrollRect may not
   /// be set yet.
   /// </summary>
   public void OnButtonBeginDrag(BaseEventData eventData)
   {
      if (Trait == null)
      {
         return;
      }
      _scrollRect.OnBeginDrag(eventData as PointerEventData);
   }

   public void OnButtonEndDrag(BaseEventData eventData)
   {
      if (Trait == null)
      {
         return;
      }
      _scrollRect.OnEndDrag(eventData as PointerEventData);
   }

   /// <summary>
   /// Wheel scrolling over an entry is passed on in the same way, so the list scrolls under the
   /// pointer.
   /// </summary>
   public void OnButtonScroll(BaseEventData eventData)
   {
      if (Trait == null)
      {
         return;
      }
      _scrollRect.OnScroll(eventData as PointerEventData);
   }

   public void OnButtonDrag(BaseEventData eventData)
   {
      if (Trait == null)
      {
         return;
      }
      _scrollRect.OnDrag(eventData as PointerEventData);
   }

   /// <summary>
   /// Binds every field by a fixed child path under this object; renaming or moving a child in the
   /// prefab makes Find return null and the GetComponent call after it throw.
   /// </summary>
   public void Awake()
   {
      Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
      Image_Frame = gameObject.transform.Find("Anim_Content/Image_Frame").GetComponent<UnityEngine.UI.Image>();
      Trans_UnSelected = gameObject.transform.Find("Anim_Content/Trans_UnSelected").GetComponent<Transform>();
      ImageSwitch_UnSelect = gameObject.transform.Find("Anim_Content/Trans_UnSelected/ImageSwitch_UnSelect").GetComponent<UIImageSwitch>();
      Text_UnSelectedName = gameObject.transform.Find("Anim_Content/Trans_UnSelected/Text_UnSelectedName").GetComponent<Text>();
      Trans_Selected = gameObject.transform.Find("Anim_Content/Trans_Selected").GetComponent<Transform>();
      ImageSwitch_Select = gameObject.transform.Find("Anim_Content/Trans_Selected/ImageSwitch_Select").GetComponent<UIImageSwitch>();
      ImageSwitch_DeleteSelect = gameObject.transform.Find("Anim_Content/Trans_Selected/ImageSwitch_DeleteSelect").GetComponent<UIImageSwitch>();
      Trans_Option = gameObject.transform.Find("Anim_Content/Trans_Selected/Trans_Option").GetComponent<Transform>();
      Trans_PointEnter = gameObject.transform.Find("Anim_Content/Trans_Selected/Trans_Option/Trans_PointEnter").GetComponent<Transform>();
      Text_SelectedOptionName = gameObject.transform.Find("Anim_Content/Trans_Selected/Trans_Option/Text_SelectedOptionName").GetComponent<Text>();
      Trans_Single = gameObject.transform.Find("Anim_Content/Trans_Selected/Trans_Single").GetComponent<Transform>();
      Text_SelectedSingleName = gameObject.transform.Find("Anim_Content/Trans_Selected/Trans_Single/Text_SelectedSingleName").GetComponent<Text>();
      Trans_SleepyCrazyTrait = gameObject.transform.Find("Anim_Content/Trans_SleepyCrazyTrait").GetComponent<Transform>();
      Text_CrazyTraitName = gameObject.transform.Find("Anim_Content/Trans_SleepyCrazyTrait/Name/Text_CrazyTraitName").GetComponent<Text>();
      Button_Select = gameObject.transform.Find("Anim_Content/Button_Select").GetComponent<Button>();
   }
}
