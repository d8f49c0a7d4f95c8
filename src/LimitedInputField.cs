/*
 * InputField whose neighbour in each of the four directions always comes from
 * UIHelper.FindNextSelectable. Unlike LimitedButton it ignores the navigation mode, so even
 * Explicit links set on it are not used.
 */
using UnityEngine;
using UnityEngine.UI;

//重写InputField响应方式
public class LimitedInputField : InputField
{
   
    public override Selectable FindSelectableOnLeft()
    {
        
            return UIHelper.FindNextSelectable(this, transform, Vector3.left);
        
    }

    public override Selectable FindSelectableOnRight()
    {
       
        
            return UIHelper.FindNextSelectable(this, transform, Vector3.right);
        
    }

    public override Selectable FindSelectableOnUp()
    {
        
            return UIHelper.FindNextSelectable(this, transform, Vector3.up);
        
    }

    public override Selectable FindSelectableOnDown()
    {
       
            return UIHelper.FindNextSelectable(this, transform, Vector3.down);
        
    }

   
}
