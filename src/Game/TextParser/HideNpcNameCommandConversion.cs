
namespace Game.TextParser
{
    public partial class HideNpcNameCommandConversion
    {
    }
}
