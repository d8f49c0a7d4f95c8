namespace Game.TextParser
{
    public partial class MoveCameraCommandConversion
    {
    }
}
