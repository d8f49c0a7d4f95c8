
namespace Game.TextParser
{
    public partial class EnterRoomPlotIndexCommandConversion
    {
    }
}
