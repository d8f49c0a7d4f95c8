/// <summary>
/// Empty serializable base class for the disable, immune and switch cost data classes and their
/// records.
/// </summary>
[System.Serializable]
public class MOD_ES3Data
{
}
