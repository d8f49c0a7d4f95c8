/*
 * Derives from BaseCheckCommandConversion and declares no members in its own body.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class TaskNodeExitCheck_VariantsConversion : BaseCheckCommandConversion
{
}
