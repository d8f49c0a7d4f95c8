/*
 * Empty base type for level data, giving every subclass MOD_ES3Data as its base.
 */
using Level.Modules;
using UnityEngine;

namespace Level.Modules.Data;

public class BaseLevelData : MOD_ES3Data
{

}
