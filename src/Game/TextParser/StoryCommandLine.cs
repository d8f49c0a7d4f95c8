/*
 * Inherits everything from RangeCommandLine and declares no further members here.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class StoryCommandLine : RangeCommandLine
{
}
