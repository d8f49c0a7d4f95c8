using UnityEngine.UI;

/// <summary>
/// Letter spacing for a Text, added to its mesh as an effect; the panels set the spacing from the
/// length of the label.
/// </summary>
public class TextSpacing : BaseMeshEffect
{
    public float TextSpacingValue;
}
