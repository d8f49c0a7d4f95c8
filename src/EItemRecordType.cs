/*
 * Kinds of item record; Magic is the one member besides the None default.
 */
using Sirenix.OdinInspector;

public enum EItemRecordType
{
    None,
    [LabelText("法术")]
    Magic,
}
