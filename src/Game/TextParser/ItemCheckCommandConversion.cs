
namespace Game.TextParser
{
    public partial class ItemCheckCommandConversion
    {
    }
}
