/*
 * Fills a grid of pooled tip entries from trait, achievement, clue or magic data, one entry per
 * non-empty item. Each Fresh overload first returns the previous fill's entries to the pool
 * through ClearElement. It then allocates new entries, fills each by kind and passes its game
 * object to the optional callback. Each entry is kept in TipEles so the next fill can recycle it.
 * Awake must run before any fill, because it finds the pool by child name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class UIAvgRecordTipGirdElement : MonoBehaviour
{
    public EAvgRecordTipMode CurTipMode;
    public FastPrefabPool Pool_TipElement;
    public Transform Trans_GetTipGird;

    public List<UIAvgRecordTipElement> TipEles = new List<UIAvgRecordTipElement>();

    public async Task Fresh(List<int> dataIds, EAvgRecordTipMode recordTipMode, UnityAction<GameObject> action)
    {
        // The stored mode picks the fill method below. Any mode other than Trait or Achieve leaves
        // the allocated tip unfilled, but the tip is still passed to the callback and kept.
        CurTipMode = recordTipMode;
        ClearElement();
        
        for (int i = 0; i < dataIds.Count; i++)
        {
            var id = dataIds[i];
            
            // Zero ids are skipped, so ids [5, 0, 7] give two tips.
            if (id == 0) continue;

            var tip = Pool_TipElement.Alloc<UIAvgRecordTipElement>();

            switch (CurTipMode)
            {
                case EAvgRecordTipMode.Trait:
                    tip.FreshTrait(id);
                    break;
                case EAvgRecordTipMode.Achieve:
                    tip.FreshAchieve(id);
                    break;
            }
            
            // The callback runs after the tip is filled, so it gets a populated object. A null
            // callback is skipped.
            action?.Invoke(tip.gameObject);
            
            TipEles.Add(tip);
        }
    }

    /// <summary>
    /// Null records are skipped without taking an entry from the pool.
    /// </summary>
    public async Task Fresh(List<GetClueRecord> clueRecords, UnityAction<GameObject> action)
    {
        CurTipMode = EAvgRecordTipMode.Clue;
        ClearElement();
        
        for (int i = 0; i < clueRecords.Count; i++)
        {
            if (clueRecords[i] == null) continue;

            var tip = Pool_TipElement.Alloc<UIAvgRecordTipElement>();
            tip.FreshClue(clueRecords[i].ClueKeyData, clueRecords[i].DesKeyData);
            action?.Invoke(tip.gameObject);
            TipEles.Add(tip);
        }
    }

    /// <summary>
    /// This overload does not set CurTipMode, so the mode from the previous fill remains.
    /// </summary>
    public async Task Fresh(List<int> magics, UnityAction<GameObject> action)
    {
        ClearElement();
        
        for (int i = 0; i < magics.Count; i++)
        {
            if (magics[i] == 0) continue;

            var tip = Pool_TipElement.Alloc<UIAvgRecordTipElement>();
            
            tip.FreshMagic(magics[i]);

            action?.Invoke(tip.gameObject);
            
            TipEles.Add(tip);
        }
    }

    public void ClearElement()
    {
        for (int i = 0; i < TipEles.Count; i++)
        {
            // Each entry is cleared before its transform goes back to the pool. The list is
            // emptied afterwards, so a second call recycles nothing.
            TipEles[i].Clear();
            Pool_TipElement.Recycle(TipEles[i].transform);
        }
        TipEles.Clear();
    }

    public void Awake()
    {
        Pool_TipElement = gameObject.transform.Find("Pool_TipElement").GetComponent<FastPrefabPool>();
        Trans_GetTipGird = gameObject.transform.Find("Trans_GetTipGird").GetComponent<Transform>();
    }
}
