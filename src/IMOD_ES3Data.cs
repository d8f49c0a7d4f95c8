/// <summary>
/// Marks a component whose data is part of the game's saved (Easy Save) data.
/// </summary>
public interface IMOD_ES3Data
{
}
