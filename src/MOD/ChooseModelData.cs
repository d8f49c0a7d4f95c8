/*
 * Holds one selectable role model entry: a prefab reference fixed to the RoleModel type and a
 * head-icon texture reference. Res and HeadIcon stay public, but ShowIf("@false") always hides
 * them in the inspector.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;
using Object = System.Object;

namespace MOD
{
    public class ChooseModelData : MOD_ES3Data
    {
        [LabelText("模型")]
        public PrefabResoureReference RoleModelReference = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.RoleModel
        };
        [LabelText("头像")]
        public TextureResourceReference HeadIconReferenece = new TextureResourceReference();
        [ShowIf("@false")]
        public string Res;
        [ShowIf("@false")]
        public string HeadIcon;
    }
}
