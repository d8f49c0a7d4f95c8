/*
 * Derives from BaseCommandConversion with an empty body of its own.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SwitchRoomIndexCommandConversion : BaseCommandConversion
{
}
