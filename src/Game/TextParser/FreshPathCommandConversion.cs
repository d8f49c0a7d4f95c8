
namespace Game.TextParser
{
    public partial class FreshPathCommandConversion
    {
    }
}
