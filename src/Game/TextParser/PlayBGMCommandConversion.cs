namespace Game.TextParser
{
    public partial class PlayBGMCommandConversion
    {
    }
}
