using Cinemachine;

namespace Game.TextParser
{
    public partial class PlayAnimtorCommandConversion
    {
    }
}
