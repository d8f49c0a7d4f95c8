
namespace Game.TextParser
{
    public partial class EnterFirestAnimCommandConversion
    {
    }
}
