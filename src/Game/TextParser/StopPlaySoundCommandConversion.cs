/*
 * A BaseCommandConversion subclass that declares no members of its own.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class StopPlaySoundCommandConversion : BaseCommandConversion
{
}
