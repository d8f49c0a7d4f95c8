/*
 * Derives from BaseCommandConversion without adding members of its own.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SkillGrowUpCommandConversion : BaseCommandConversion
{
}
