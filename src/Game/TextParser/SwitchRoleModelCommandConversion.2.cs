/*
 * Adds nothing to BaseCommandConversion, so all its behaviour comes from the base.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Game.TextParser;

public class SwitchRoleModelCommandConversion : BaseCommandConversion
{
}
