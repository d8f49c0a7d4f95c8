using System;

/// <summary>
/// Records the path, relative to the panel's root, of the child object a UI field is bound to.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AutoBindAttribute : Attribute
{
    public enum InitState
    {
        NotInit,
    }

    public string Path;
    public InitState State;
    public bool IsActive;

    public AutoBindAttribute(string path, InitState state, bool isActive)
    {
        Path = path;
        State = state;
        IsActive = isActive;
    }
}
