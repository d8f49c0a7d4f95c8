/*
 * Subclasses RangeCommandLine without declaring any members of its own.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SwitchOptionCommandLine : RangeCommandLine
{
}
