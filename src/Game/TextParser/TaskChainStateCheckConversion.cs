/*
 * Subclasses BaseCheckCommandConversion without declaring any further members.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class TaskChainStateCheckConversion : BaseCheckCommandConversion
{
}
