/*
 * Displays one dice check value in the child text named Text_CheckNum, which Awake looks up by
 * path.
 */
using UnityEngine;

using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;
using UnityWeld.Binding;

namespace Game
{
    public class UIMultipleCheckDiceElement : MonoBehaviour
    {
        public Text Text_CheckNum;
        public void Fresh(int diceValue)
        {
            // A roll of 100 is shown as "00"; any other value, including zero or a negative,
            // prints as its plain number.
            if(diceValue==100)
            Text_CheckNum.text="00";
            else
                Text_CheckNum.text=diceValue.ToString();
        }

        public void Awake()
        {
            this.Text_CheckNum = gameObject.transform.Find("Text_CheckNum").GetComponent<Text>();
        }
    }

}
