/*
 * Exposes every character template row loaded by the base factory.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;

//角色模板资源工厂
public class CharacterTemplateResFactory : BaseFactory<CharacterTemplateData>
{
    public List<CharacterTemplateData> CharacterTemplateDatas { get { return this.All; } }
}
