/// <summary>
/// A visual editor widget that holds others (foldout, tabs); its name and its chain of parent
/// containers form the key under which its fold and tab state is remembered.
/// </summary>
public interface I_VEContainer
{
    string GetEleName();

    I_VEContainer GetParentContainer();

    void SetParentContainer(I_VEContainer parent);
}
