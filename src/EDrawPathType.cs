/// <summary>
/// Path drawing options, with None as the zero value and three display variants.
/// </summary>
public enum EDrawPathType
{
    None,

    CanMove,

    AllGird,

    GirdAndMove ,
}
