using Animators;
using Cinemachine;
using Map;

namespace Game.TextParser
{
    public partial class PlayAnimtorCommandConversion
    {
    }
}
