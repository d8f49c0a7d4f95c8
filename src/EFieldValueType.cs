/*
 * Field value kinds, from scalars such as Int and Bool to List, Dict and Array.
 */
using System.Collections.Generic;

public enum EFieldValueType
{
    None,

    Int,
    UInt ,
    Float ,
    String ,
    Bool ,
    Enum,
    List ,
    Dict,
    Array,
}
