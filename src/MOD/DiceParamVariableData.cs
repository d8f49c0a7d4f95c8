/*
 * Describes a dice change for one enum-typed kind: an integer value, plus flags for ChangeAll and
 * IsTemp.
 */
using System;
using GamePlayEvent;
using Sirenix.OdinInspector;
using MOD;
namespace MOD
{
    public class DiceParamVariableData<T> : MOD_ES3Data where T : Enum
    {
        [LabelText("类型")]
        public T Type;
        [LabelText("更改所有")]
        public bool ChangeAll;
        [LabelText("是否为临时")]
        public bool IsTemp;
        [LabelText("值")]
        public int Value;
    }
}
