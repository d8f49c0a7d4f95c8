/*
 * Shows rewards in a UI panel, either as a spinning wheel of random reward options that lands on
 * one, or as a list of items the player claims by clicking. The wheel path lays out pooled option
 * elements, eases the wheel's rotation toward a random angle, picks the option nearest the pointer
 * and passes its items to the list path. The list paths fill _cacheElements with pooled elements
 * whose click callback is GetReward, then wait frame by frame until IsSkip is set or every element
 * has been claimed. GetReward records the item, charges or adds it in the hero's bag, and recycles
 * the element.
 */
using Sirenix.OdinInspector;
using DG.Tweening;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using System.Threading.Tasks;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Sirenix.Serialization;
using System;

[ResourceConfig("UI/Prefabs/UIRewardPanel/UIRewardPanel")]
[AsyncLoadEnable(false)]
public class UIRewardPanel : PrefabSingleton<UIRewardPanel>
{
    /// <summary>
    /// Scales the per-frame lerp factor of the wheel spin, so a higher value settles the wheel
    /// sooner.
    /// </summary>
    public float RotSpeed;
    /// <summary>
    /// Reset to false by each list ShowReward, and setting it to true ends that call's wait loop
    /// early.
    /// </summary>
    public bool IsSkip;
    /// <summary>
    /// Replaced by a new list on each ShowReward and filled by GetReward with every claimed item.
    /// </summary>
    public List<MOD_Dynamic_Item> RewardItems;

    public FastPrefabPool Pool_Reward;
    public FastPrefabPool Pool_RandomReward;
    public Animator Anim_Content;
    public Transform Trans_RandomReward;
    public Transform Trans_Reward;
    public Transform Trans_Point;
    public Transform Trans_GetPanel;
    /// <summary>
    /// Anchor slots for the wheel options; one option is built per slot, so the view data passed in
    /// needs at least this many entries.
    /// </summary>
    public List<Transform> RewardTip = new List<Transform>();
    List<UIRewardItemElement> _cacheElements = new List<UIRewardItemElement>();
    List<UIRandomRewardElement> _cacheRandomElements = new List<UIRandomRewardElement>();


    /// <summary>
    /// Hides the content and the wheel until a ShowReward call turns them on.
    /// </summary>
    public void Start()
    {
        Anim_Content.gameObject.SetActive(false);
        Trans_RandomReward.gameObject.SetActive(false);
    }

    public async Task ShowReward(List<RandomRewardViewData> items)
    {
        Trans_GetPanel.gameObject.SetActive(false);
        _cacheRandomElements.ForEach(o => Pool_RandomReward.Recycle(o.transform));
        _cacheRandomElements.Clear();
        RewardItems = new List<MOD_Dynamic_Item>();
        for (int i = 0; i < RewardTip.Count; i++)
        {
            UIRandomRewardElement ele = Pool_RandomReward.Alloc<UIRandomRewardElement>();
            GameHelper.RestTransform(ele.transform, RewardTip[i]); 
            ele.FreshView(items[i]);
            _cacheRandomElements.Add(ele);
        }

        Trans_RandomReward.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
        float now = Trans_Reward.localEulerAngles.z;
        // Adds a random roll and two full turns, so the wheel spins at least 720 degrees; for
        // example, a start of 10 and a roll of 100 give a target of 830.
        float target = now + BattleHelper.RandomRange(0, 360) + 720;
        while (true)
        {
            // Each frame closes a fraction of the remaining gap, so the spin slows as it nears the
            // target; with deltaTime 0.016 and RotSpeed 5, 8 percent is closed per frame.
            now = Mathf.Lerp(now, target, Time.deltaTime * RotSpeed);
            Trans_Reward.localEulerAngles = new Vector3(0, 0, now);
            // The eased approach only nears the target, so the loop stops within 3 degrees of it.
            if (Mathf.Abs(now - target) < 3)
            {
                break;
            }

            await new WaitForEndOfFrame();
        }

        UIRandomRewardElement select = null;
        float min = float.MaxValue;
        // The winning option is the one whose world position ends nearest Trans_Point, and the
        // strict comparison keeps the earlier index on a tie.
        for (int i = 0; i < _cacheRandomElements.Count; i++)
        {
            float dis = Vector3.Distance(_cacheRandomElements[i].transform.position, Trans_Point.position);
            if (dis < min)
            {
                min = dis;
                select = _cacheRandomElements[i];
            }
        }
        
        await new WaitForSeconds(0.3f);
        // The wheel stays visible until the item list has been claimed or skipped, and is hidden
        // only after that.
        await ShowReward(select.Data.Items);
        Trans_RandomReward.gameObject.SetActive(false);
    }

    public async Task ShowReward(DropRewardItemData data)
    {
        RewardItems = new List<MOD_Dynamic_Item>();
        Trans_GetPanel.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
        DropItems(data);
        IsSkip = false;
        // GetReward removes claimed elements, so this loop ends once all are taken or IsSkip
        // becomes true.
        while (!IsSkip && _cacheElements.Count > 0)
        {
            await new WaitForEndOfFrame();
        }
        Anim_Content.gameObject.SetActive(false);
    }

    public async Task ShowReward(List<MOD_Dynamic_Item> rewards)
    {
        Trans_GetPanel.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
        RewardItems = new List<MOD_Dynamic_Item>();
        // Like DropItems, this recycles earlier elements before adding to _cacheElements.
        _cacheElements.ForEach(o=>Pool_Reward.Recycle(o.transform));
        _cacheElements.Clear();
        for (int i = 0; i < rewards.Count; i++)
        {
            UIRewardItemElement ele = Pool_Reward.Alloc<UIRewardItemElement>();
            RewardData data = new RewardData();
            data.Item = rewards[i];
            // Each reward in this overload is offered as a single unit.
            data.Count = 1;
            ele.FreshData(data);
            ele.ClickCallback = GetReward;
            _cacheElements.Add(ele);
        }
        IsSkip = false;
        while (!IsSkip && _cacheElements.Count > 0)
        {
            await new WaitForEndOfFrame();
        }
        Anim_Content.gameObject.SetActive(false);
    }

    public void DropItems(DropRewardItemData data)
    {
        List<RewardData> items = new List<RewardData>();
        // FixedDrop holds comma-separated item ids parsed with int.Parse, and ids the factory
        // resolves to null are dropped; "3,7" yields two entries if both resolve.
        if (!string.IsNullOrEmpty(data.FixedDrop))
        {
            string[] eles = data.FixedDrop.Split(',');
            for (int i = 0; i < eles.Length; i++)
            {
                MOD_Dynamic_Item item = Singleton<ResManager>.Instance.ItemFactory.GetData(int.Parse(eles[i]));
                if (item != null)
                {
                    RewardData ele = new RewardData();
                    ele.Item = item;
                    ele.Count = 1;
                    items.Add(ele);
                }
            }
        }
        
        
        // Earlier elements go back to the pool before new ones are allocated.
        _cacheElements.ForEach(o=>Pool_Reward.Recycle(o.transform));
        _cacheElements.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            UIRewardItemElement ele = Pool_Reward.Alloc<UIRewardItemElement>();
            ele.FreshData(items[i]);
            ele.ClickCallback = GetReward;
            _cacheElements.Add(ele);
        }
        
    }

    
    /// <summary>
    /// Runs as async void, so click callers do not wait for the bag updates.
    /// </summary>
    public async void GetReward(UIRewardItemElement element)
    {
        RewardData data = element.Data;
        if (data == null)
        {
            return;
        }
        RewardItems.Add(data.Item);
        MOD_Dynamic_Item findItem = null;
        // Each unit first charges a bag item with the same id that is below its ChargingCount.
        // Once one is found, later units reuse it without searching again, and a unit with no
        // match adds the item to the hero's data.
        for (int i = 0; i < data.Count; i++)
        {
            if (findItem == null)
            {
                findItem = BattleHelper.SceneHeroData.BagItems.Find(o =>
                    o.Config.GetUniqueId() == data.Item.Id && o.ChargeCount < o.Config.ChargingCount);    
            }
            if (findItem !=null)
            {
                findItem.ChargeCount++;
            }
            else
            {
                await BattleHelper.SceneHeroInfo.Data.AddItem(data.Item);
                findItem = null;
            }
        }

        // Removal from _cacheElements is what lets the ShowReward wait loop see the list empty.
        Pool_Reward.Recycle(element.transform);
        _cacheElements.Remove(element);
    }

    public void Close()
    {
        Anim_Content.gameObject.SetActive(false);
    }

    protected override void Awake()
    {
        // Children are looked up by hierarchy path, so renaming or moving them in the prefab makes
        // Find return null and GetComponent throw; base.Awake runs after these are assigned.
        Pool_Reward = gameObject.transform.Find("Pool_Reward").GetComponent<FastPrefabPool>();
        Pool_RandomReward = gameObject.transform.Find("Pool_RandomReward").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<UnityEngine.Animator>();
        Trans_RandomReward = gameObject.transform.Find("Anim_Content/Trans_RandomReward").GetComponent<UnityEngine.Transform>();
        Trans_Reward = gameObject.transform.Find("Anim_Content/Trans_RandomReward/Trans_Reward").GetComponent<UnityEngine.Transform>();
        Trans_Point = gameObject.transform.Find("Anim_Content/Trans_RandomReward/Point/Trans_Point").GetComponent<UnityEngine.Transform>();
        Trans_GetPanel = gameObject.transform.Find("Anim_Content/Trans_GetPanel").GetComponent<UnityEngine.Transform>();
        base.Awake();

    }
}
