/*
 * Pages through a list of GameObjects, showing Lenth of them at a time. Install takes the list and
 * clamps Index. MoveLeft and MoveRight play the normal button sound and step Index within the page
 * range, and _Fresh activates only the current page's objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class UIPageSwitchContainer : MonoBehaviour {
    public Button Left;
    public Button Right;
    public Animator Anim;

    [LabelText("显示长度")]
    public int Lenth;

    public int Index;

    public List<GameObject> Objs = new List<GameObject>();
    public void Awake() {
    }

    public void Install(List<GameObject> obj) {
        Objs = obj;
        // Page count is ceil(Count / Lenth). For example, 7 objects with Lenth 3 gives 3 pages, so
        // Index is clamped to 0..2.
        Index = Mathf.Clamp(Index, 0, Mathf.CeilToInt((float)Objs.Count / (float)Lenth) - 1);
        _Fresh();
    }



    public void MoveLeft() {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        Index = Mathf.Clamp(Index - 1, 0, Mathf.CeilToInt((float)Objs.Count / (float)Lenth) - 1);
        _Fresh();
    }

    public void MoveRight() {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        Index = Mathf.Clamp(Index + 1, 0, Mathf.CeilToInt((float)Objs.Count / (float)Lenth) - 1);
        _Fresh();
    }


    private void _Fresh() {
        int StartIndex = Index * Lenth;
        int EndIndex = StartIndex + Lenth;
        // A start past the end of the list returns without changing any object's visibility.
        if (Objs.Count < StartIndex)
            return;
        for (int i = 0; i < Objs.Count; i++) {
            // For example, Index 2 and Lenth 3 give the range 6..8; with 7 objects only object 6
            // is shown.
            if (i < EndIndex && i >= StartIndex) {
                Objs[i].gameObject.SetActive(true);
            }
            else {
                Objs[i].gameObject.SetActive(false);
            }
        }
    }
}
