/*
 * Derives from BaseCheckCommandConversion and adds no members of its own.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class TaskChainExitCheckConversion : BaseCheckCommandConversion
{
}
