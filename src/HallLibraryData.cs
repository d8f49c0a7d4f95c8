/*
 * Save data for the hall library, holding role inheritance records and library roles in two lists
 * that start empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallLibraryData : MOD_ES3Data
{
    public List<RoleInheritData> RoleInherits = new List<RoleInheritData>();

    public List<RoleLibraryData> LibraryRoles = new List<RoleLibraryData>();
}
