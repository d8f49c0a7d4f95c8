/*
 * Draws one link between map nodes as a row of pooled dash images whose count follows the line
 * length, and can play a footstep trail along it. SetLineLength stores the length that
 * ShowFootstepProcess later reads. Footsteps come from one of two pools, depending on whether the
 * line starts at the hero's room. Every pooled element is kept in a list so the next clear returns
 * it to its pool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIMeshMapNodeLineElement : MonoBehaviour
{
    #region ComponentAutoGenerate

    public FastPrefabPool Pool_LineElement;
    public FastPrefabPool Pool_ToLeftFootStepElement;
    public FastPrefabPool Pool_ToRightFootStepElement;
    public Transform Trans_ToLeftFootStepRoot;
    public Transform Trans_ToRightFootStepRoot;

    #endregion

    public MeshMapNodeLineData LineData;

    /// <summary>
    /// Last length passed to SetLineLength; zero or below makes ShowFootstepProcess return without
    /// spawning footsteps.
    /// </summary>
    private float _lineLength;
    private const float LINE_ELEMENT_WIDTH = 4.5f;
    private const float FOOTSTEP_ELEMENT_WIDTH = 25;

    private List<Image> _lineElements = new List<Image>();
    private List<UIMeshMapNodeFootstepElement> _toLeftFootstepElements = new List<UIMeshMapNodeFootstepElement>();
    private List<UIMeshMapNodeFootstepElement> _toRightFootstepElements = new List<UIMeshMapNodeFootstepElement>();

    public void Reset()
    {
        // This sequence leaves the line at length 100 with null data and no rotation. Because
        // _ClearLineElements runs last, no dash elements stay allocated.
        SetLineLength(100);
        SetLineInfo(null);
        transform.localRotation = Quaternion.identity;
        _ClearLineElements();
    }

    public void SetLineLength(float length)
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.rectTransform.sizeDelta = new Vector2(length, image.rectTransform.sizeDelta.y);
        }

        _lineLength = length;
        SetLineElements(length);
    }

    public void SetLineRotation(float angle)
    {
        transform.localRotation = Quaternion.identity;
        transform.localRotation = Quaternion.Euler(0, 0, angle);
    }

    public void SetLineInfo(MeshMapNodeLineData data)
    {
        LineData = data;
    }

    /// <summary>
    /// Recycles the current dashes first, so repeated calls never accumulate them. A length of 100
    /// allocates ceil(100 / 4.5) = 23 dashes, and zero or negative lengths leave none.
    /// </summary>
    public void SetLineElements(float length)
    {
        _ClearLineElements();
        if (length > 0)
        {
            int count = Mathf.CeilToInt(length / LINE_ELEMENT_WIDTH);
            for (int i = 0; i < count; ++i)
            {
                Image element = Pool_LineElement.Alloc<Image>(null);
                _lineElements.Add(element);
            }
        }
    }

    public async Task ShowFootstepProcess()
    {
        _ClearFootstepElement();
        if (_lineLength <= 0)
        {
            return;
        }

        // isSelected becomes true only when the hero has a room, the mesh has a current selection,
        // both node elements resolve, and this line's source room key equals the hero's room key.
        bool isSelected = false;
        if (BattleHelper.MapHero.Room != null && PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement != null)
        {
            UIMeshMapNodeElement heroRoom = PrefabSingleton<UIAvgPanel>.Instance.AvgMesh
                .GetNodeElement(BattleHelper.MapHero.Room.Data.DataKey);
            UIMeshMapNodeElement curSelectRoom = PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement;

            if (heroRoom != null && curSelectRoom != null &&
                BattleHelper.MapHero.Room.Data.DataKey == LineData.SourceRoom.Data.DataKey) //从英雄位置出发的连线
            {
                isSelected = true;
            }
        }

        PrefabSingleton<AudioManager>.Instance.PlaySound("sound_move_footsteps");

        // At least two footsteps are spawned. A 100-long line gives max(2, floor(100 / 25)) = 4
        // steps, a total of max(2, 4 * 0.35) = 2 s and 0.5 s per step. A 250-long line gives 10
        // steps of 0.35 s each.
        int count = Mathf.Max(2, Mathf.FloorToInt(_lineLength / FOOTSTEP_ELEMENT_WIDTH));
        float delayDuration = Mathf.Max(2, count * 0.35f);
        float halfDelayDuration = delayDuration / count;
        for (int i = 0; i < count; i++)
        {
            if (isSelected)
            {
                UIMeshMapNodeFootstepElement footstepElement =
                    Pool_ToRightFootStepElement.Alloc<UIMeshMapNodeFootstepElement>(null);
                footstepElement.Reset();
                _toRightFootstepElements.Add(footstepElement);
            }
            else
            {
                UIMeshMapNodeFootstepElement footstepElement =
                    Pool_ToLeftFootStepElement.Alloc<UIMeshMapNodeFootstepElement>(null);
                footstepElement.Reset();
                _toLeftFootstepElements.Add(footstepElement);
            }
        }

        if (isSelected)
        {
            // ShowAnim is not awaited, so footsteps overlap. Each one starts two thirds of the
            // per-step time after the previous one, which is when the previous one begins fading
            // its right print out.
            for (int i = 0; i < _toRightFootstepElements.Count; i++)
            {
                _toRightFootstepElements[i].ShowAnim(halfDelayDuration);
                await new WaitForSeconds(halfDelayDuration * 2 / 3);
            }
        }
        else
        {
            for (int i = 0; i < _toLeftFootstepElements.Count; i++)
            {
                _toLeftFootstepElements[i].ShowAnim(halfDelayDuration);
                await new WaitForSeconds(halfDelayDuration * 2 / 3);
            }
        }
    }

    /// <summary>
    /// Returns each dash's transform to Pool_LineElement and then empties the list.
    /// </summary>
    private void _ClearLineElements()
    {
        if (_lineElements != null)
        {
            _lineElements.ForEach(o => { Pool_LineElement.Recycle(o.transform); });
            _lineElements.Clear();
        }
    }

    /// <summary>
    /// Footsteps are Reset before recycling, so they go back to the pool hidden and at zero alpha.
    /// </summary>
    private void _ClearFootstepElement()
    {
        if (_toLeftFootstepElements != null)
        {
            _toLeftFootstepElements.ForEach(o =>
            {
                o.Reset();
                Pool_ToLeftFootStepElement.Recycle(o.transform);
            });
            _toLeftFootstepElements.Clear();
        }

        if (_toRightFootstepElements != null)
        {
            _toRightFootstepElements.ForEach(o =>
            {
                o.Reset();
                Pool_ToRightFootStepElement.Recycle(o.transform);
            });
            _toRightFootstepElements.Clear();
        }
    }
    #region AutoGenerate

    /// <summary>
    /// Binds pool and root references by child path. Find returns null for a missing path, so the
    /// prefab must contain each of these children.
    /// </summary>
    public void Awake()
    {
        Pool_LineElement = this.gameObject.transform.Find("Other/Pool_LineElement").GetComponent<FastPrefabPool>();
        Pool_ToLeftFootStepElement = this.gameObject.transform.Find("Other/Pool_ToLeftFootStepElement")
            .GetComponent<FastPrefabPool>();
        Pool_ToRightFootStepElement = this.gameObject.transform.Find("Other/Pool_ToRightFootStepElement")
            .GetComponent<FastPrefabPool>();
        Trans_ToLeftFootStepRoot =
            this.gameObject.transform.Find("Trans_ToLeftFootStepRoot").GetComponent<Transform>();
        Trans_ToRightFootStepRoot =
            this.gameObject.transform.Find("Trans_ToRightFootStepRoot").GetComponent<Transform>();
    }

    #endregion
}
