/// <summary>
/// What a visual editor foldout holds: the fields of an object found by reflection, the items of a
/// list, or one class item of a list.
/// </summary>
public enum EAEFoldMode
{
    ReflectFold,
    ListContainer,
    ClassContainer,
}
