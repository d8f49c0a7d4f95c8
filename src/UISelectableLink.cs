/*
 * Holds one Selectable, set in the inspector, that other code can look up through this component.
 */
using UnityEngine;
using UnityEngine.UI;


public class UISelectableLink : MonoBehaviour
{

    public Selectable Linktable;
}
