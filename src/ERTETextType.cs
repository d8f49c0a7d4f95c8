/// <summary>
/// Text style roles from menus to dialog headers, with None as 0.
/// </summary>
public enum ERTETextType
{
    None,
    Menu,
    ViewTitle,
    CustomEditor,
    Component,
    ViewItem,
    ComponentTitle,
    CustomInput,
    EditorTitle,
    DialogHeader
}
