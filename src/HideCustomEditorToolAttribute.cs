using System;

/// <summary>
/// Keeps a field out of the in-game visual (type) editor, like HideInInspector does for the
/// inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HideCustomEditorToolAttribute : Attribute
{
}
