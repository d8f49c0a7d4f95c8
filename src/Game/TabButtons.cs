using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// A row of tab toggles (in one ToggleGroup on this object) with the label of each at the same
    /// index, and the animator that shows or hides the row.
    /// </summary>
    public class TabButtons : MonoBehaviour
    {
        public List<Toggle> Buttons = new List<Toggle>();
        public List<Text> Texts = new List<Text>();
        public Animator Anim;
    }
}
