/*
 * Shows one explore skill as a name label, up to three coloured digit sprites and a row of pips.
 * SetSkillInfo localizes the name, then waits for the frame to finish so the label's width can be
 * copied to its background. It then colours the digits by the good-at flag and fills the pips from
 * the tens of the value.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UICharacterSkillValueElement : MonoBehaviour
{
    /// <summary>
    /// Digit colours, set in the inspector: _goodAtColor is used when isGoodAt is true, otherwise
    /// _normalColor.
    /// </summary>
    [SerializeField] private Color _normalColor;
    [SerializeField] private Color _goodAtColor;

    /// <summary>
    /// Collected from the children of Trans_NumRoot on every SetSkillInfo call, in hierarchy order.
    /// </summary>
    private System.Collections.Generic.List<UIImageSwitch> _numNodes;


    public Image Image_SkillNameBG;

    public Text Text_SkillName;

    public Transform Trans_SkillValue;

    public Transform Trans_HundredValue;

    public Image Image_HundredValue;

    public Transform Trans_DecadeValue;

    public Image Image_DecadeValue;

    public Transform Trans_UnitValue;

    public Image Image_UnitValue;

    public Transform Trans_NumRoot;

    /// <summary>
    /// Returns at once for the default skill value, leaving the previous display in place.
    /// </summary>
    public async Task SetSkillInfo(GamePlayEvent.EExploreSkill skill, int value, bool isGoodAt)
    {
        if (skill == default)
        {
            return;
        }

        _numNodes = Trans_NumRoot.GetComponentsInChildren<UIImageSwitch>().ToList();
        
        Text_SkillName.text = BattleHelper.GetLocalizationKeyData(skill).GetValue();


        // Awaits the end of the frame so that the label width, read next, is taken after the new
        // text has been laid out.
        await new WaitForEndOfFrame();

        Image_SkillNameBG.rectTransform.sizeDelta = new Vector2(Text_SkillName.rectTransform.sizeDelta.x, Image_SkillNameBG.rectTransform.sizeDelta.y);


        Image_HundredValue.color = isGoodAt ? _goodAtColor : _normalColor;
        Image_DecadeValue.color = isGoodAt ? _goodAtColor : _normalColor;
        Image_UnitValue.color = isGoodAt ? _goodAtColor : _normalColor;

        // Digits of the value modulo 1000: 235 gives 2, 3 and 5.
        int hundredValue = value % 1000 / 100;
        int decadeValue = value % 100 / 10;
        int unitValue = value % 10;
        // Leading zeros are hidden: 7 shows only the unit digit, while 105 shows all three because
        // the hundreds digit is set. The unit digit is always shown.
        Trans_HundredValue.gameObject.SetActive(hundredValue > 0);
        Image_HundredValue.GetComponent<UIImageSwitch>().SetImage(hundredValue);
        Trans_DecadeValue.gameObject.SetActive(decadeValue > 0 || hundredValue > 0);
        Image_DecadeValue.GetComponent<UIImageSwitch>().SetImage(decadeValue);
        Trans_UnitValue.gameObject.SetActive(true);
        Image_UnitValue.GetComponent<UIImageSwitch>().SetImage(unitValue);

        if (_numNodes != null)
        {
            // The pip count is the tens digit, or 10 for values of 100 and above; 47 fills 4 pips.
            int number = 0;
            if (value >= 100)
            {
                number = 10;
            }
            else
            {
                number = value % 100 / 10;
            }
            
            if (number > 0)
            {
                // Filled pips use image 2 when the skill is good at and image 1 otherwise. The
                // rest are set to image 0, as are all pips when the count is 0 (values under 10).
                for (int i = 0; i < _numNodes.Count; i++)
                {
                    if (i < number)
                    {
                        if (isGoodAt)
                        {
                            _numNodes[i].SetImage(2);
                        }
                        else
                        {
                            _numNodes[i].SetImage(1);
                        }
                    }
                    else
                    {
                        _numNodes[i].SetImage(0);
                    }
                }
            }
            else
            {
                _numNodes.ForEach(o => { o.SetImage(0); });
            }
        }
    }

    /// <summary>
    /// Binds the label, the digit holders and the pip root by child path before SetSkillInfo runs.
    /// </summary>
    public void Awake()
    {
        Image_SkillNameBG = gameObject.transform.Find("Image_SkillNameBG").GetComponent<Image>();
        Text_SkillName = gameObject.transform.Find("Image_SkillNameBG/Text_SkillName").GetComponent<Text>();
        Trans_SkillValue = gameObject.transform.Find("Trans_SkillValue").GetComponent<Transform>();
        Trans_HundredValue = gameObject.transform.Find("Trans_SkillValue/Trans_HundredValue").GetComponent<Transform>();
        Image_HundredValue = gameObject.transform.Find("Trans_SkillValue/Trans_HundredValue/Image_HundredValue").GetComponent<Image>();
        Trans_DecadeValue = gameObject.transform.Find("Trans_SkillValue/Trans_DecadeValue").GetComponent<Transform>();
        Image_DecadeValue = gameObject.transform.Find("Trans_SkillValue/Trans_DecadeValue/Image_DecadeValue").GetComponent<Image>();
        Trans_UnitValue = gameObject.transform.Find("Trans_SkillValue/Trans_UnitValue").GetComponent<Transform>();
        Image_UnitValue = gameObject.transform.Find("Trans_SkillValue/Trans_UnitValue/Image_UnitValue").GetComponent<Image>();
        Trans_NumRoot = gameObject.transform.Find("Trans_NumRoot").GetComponent<Transform>();
    }
}
