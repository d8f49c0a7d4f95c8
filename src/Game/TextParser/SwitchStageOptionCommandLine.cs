/*
 * Extends RangeCommandLine but declares no members in this body.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SwitchStageOptionCommandLine : RangeCommandLine
{
}
