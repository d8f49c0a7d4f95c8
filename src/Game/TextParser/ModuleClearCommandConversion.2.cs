
namespace Game.TextParser
{
    public partial class ModuleClearCommandConversion
    {
    }
}
