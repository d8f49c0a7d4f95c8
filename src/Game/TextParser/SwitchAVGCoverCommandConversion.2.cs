/*
 * Derives from BaseCommandConversion and declares no additional members.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SwitchAVGCoverCommandConversion : BaseCommandConversion
{
}
