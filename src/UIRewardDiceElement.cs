/*
 * Shows one reward dice. Fresh picks the dice face image by type and shows the number, or "??"
 * when isDark, while CurDiceNum always keeps the real number. Awake binds both widgets by path.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;


public class UIRewardDiceElement : MonoBehaviour
{
    [HideInInspector] public int CurDiceNum;

    public UIImageSwitch ImageSwitch_Dice;
    public Text Text_DiceNum;
    public void Fresh(RewardDiceType diceType, int diceNum, bool isDark)
    {
        // Ordinary, Reward and Punishment map to images 0, 1 and 2; any other value leaves the
        // image unchanged.
        switch (diceType)
        {
            case RewardDiceType.Ordinary:
                ImageSwitch_Dice.SetImage(0);
                break;
            case RewardDiceType.Reward:
                ImageSwitch_Dice.SetImage(1);
                break;
            case RewardDiceType.Punishment:
                ImageSwitch_Dice.SetImage(2);
                break;
        }

        CurDiceNum = diceNum;

        if (isDark)
        {
            Text_DiceNum.text = "??";
        }
        else
        {
            Text_DiceNum.text = diceNum.ToString();
        }
    }

    public void Awake()
    {
        ImageSwitch_Dice = (UIImageSwitch)this.gameObject.transform.Find("ImageSwitch_Dice").GetComponent<UIImageSwitch>();
        Text_DiceNum = (UnityEngine.UI.Text)this.gameObject.transform.Find("Text_DiceNum").GetComponent<UnityEngine.UI.Text>();
    }
}
