/*
 * Plain container for a list of option functions that starts empty and has no behavior of its own.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

namespace Level.Modules;

public class LevelClean
{
    public List<GamePlayEvent.IOptionFunction> Options = new List<GamePlayEvent.IOptionFunction>();
}
