// Stand-in for the remote AI chat service (the game's OpenAIChatBot, its link to that service): a message fails as with a service that can't be reached.
using System;
using System.Threading.Tasks;

/// <summary>
/// The hall NPC chat's link to the remote AI chat service. The service is not reachable from this
/// build, so a message fails and the chat panel shows the error.
/// </summary>
[AutoCreateSingleton]
public class OpenAIChatBot : Singleton<OpenAIChatBot>
{
    public Task SendChatMeggess(string chatKey, string message, Func<string, Task> onReply)
    {
        throw new InvalidOperationException("The chat service can't be reached.");
    }
}
