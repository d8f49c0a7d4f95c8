/*
 * Serializable container for the role inheritance and role library lists.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HallLibraryData
{
	public List<RoleInheritData> RoleInherits;
    public List<RoleLibraryData> LibraryRoles;
}
