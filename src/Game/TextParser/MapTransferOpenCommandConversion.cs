namespace Game.TextParser
{
    public partial class MapTransferOpenCommandConversion
    {
    }
}
