/// <summary>
/// Character generation tabs, running from template and model through skills and traits to Exp.
/// </summary>
public enum ECharGenTabType
{
    None,
	Template ,
	Model ,
	Attr ,
	Occupation ,
	Skill ,
	Spell,
	Trait ,
	Exp ,
}
