 /*
  * Configured facing direction with the same names as ERoleDir, shifted by a leading None so Left
  * is 1.
  */
 using Sirenix.OdinInspector;

public enum ERoleDirCfg
{
    None,
    Left,
    Right,
    Fixed,
}
