/*
 * Adds two settable string lists, InitiatePatterns and ResistPatterns, to what RangeCommandLine
 * provides; both are saved by name.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SkillCompareCommandLine : RangeCommandLine
{
	public List<string> InitiatePatterns { get; set; }

	public List<string> ResistPatterns { get; set; }
}
