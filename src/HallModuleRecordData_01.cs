/*
 * Module branch check wrapping a single ModuleRecordData value.
 */
using UnityEngine.Rendering;

public class HallModuleRecordData_01 : BaseModuleBranchCheck
{
    public ModuleRecordData Data;
}
