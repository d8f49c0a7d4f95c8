/*
 * Saved inheritance record: a name plus trait ints in a list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleInheritData : MOD_ES3Data
{
    public string Name;

    public List<int> Traits = new List<int>();
}
